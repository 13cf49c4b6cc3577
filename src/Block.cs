/*
 * Runs one selectable piece on the board. Awake builds its marker, its connector and three stacked
 * child sprites, and it loads the shared sprite sheets. Initialize then sets the piece's identity,
 * collider, hit ranges and sprites, and freezes the body for a spawn delay. Damage lowers Life and
 * moves the TaskObject mode to damage, or to break once Life reaches zero. Update counts the wait
 * down, then either returns to normal or leaves a bomb or vanish effect, updates GameController's
 * counts and BlockList, and destroys the object after a finish countdown. Colour changes go
 * through TaskColor to the child sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Block : TaskObject
{
    /// <summary>
    /// Sizes the child sprites are divided by, so a body size maps to a matching scale; a Size 0
    /// body of 84 gives a base scale of 84/114, about 0.74, and a light scale of 84/168, which is
    /// 0.5.
    /// </summary>
    private const float sizeBallTexture = 114;
    private const float sizeLightTexture = 168;

    /// <summary>
    /// A block goes from normal to damage and back to normal, or from normal to break and then
    /// finish, which ends in destruction.
    /// </summary>
    private const int modeNormal = 0;
    private const int modeDamage = 1;
    private const int modeBreak = 2;
    private const int modeFinish = 3;

    /// <summary>
    /// Shared by every Block and read by BombBlock as well; Prepare fills these sheets, and
    /// ChangeTexture looks sprites up in them by name, so they must be loaded before any texture
    /// change.
    /// </summary>
    static public Sprite[] spritesHuman;
    static public Sprite[] spritesTitan;
    static private Sprite[] spritesTitanBig;

    private BlockPoint blockPoint;
    private BlockLine blockLine;
    private ChainCoin chainCoin;

    public GameObject SpriteObject0;
    public GameObject SpriteObject1;
    public GameObject SpriteObject2;
    public int TitanType;
    public int Size;
    /// <summary>
    /// Damage clamps this at zero, and the block breaks only when it reaches zero.
    /// </summary>
    public float Life;
    public int Color;
    public string Character;
    public int SeNumber;
    /// <summary>
    /// These ranges come from the collider radius and the margin tables for TitanType; Initialize
    /// and SetGiganticScale set them.
    /// </summary>
    public float Hit;
    public float HitContinuous;
    public float HitReturn;
    public float Distance;
    /// <summary>
    /// Refreshed each physics step; true while the vertical speed is below 4.
    /// </summary>
    public bool Touchable;

    private Rigidbody rigidBody;
    /// <summary>
    /// Set to 40 when a damage wait ends and counted down one per frame; the break path forces it
    /// to zero.
    /// </summary>
    private int damageTimer;
    /// <summary>
    /// Frames left before the damage or break step completes.
    /// </summary>
    private int wait;
    /// <summary>
    /// Frames spent in finish mode before the object is destroyed.
    /// </summary>
    private int finishTimer;
    private int chain;
    private int chainLast;
    /// <summary>
    /// Frames the body stays frozen after Initialize; zero lets it move at once.
    /// </summary>
    private int pauseTimer;

    private Rigidbody2D r2d;
    /// <summary>
    /// Pause saves these and Resume puts them back; a component that was never paused holds zero
    /// here.
    /// </summary>
    private Vector2 resumeVelocity;
    private float resumeAngularVelocity;

    public int BombType;
    public int EffectType;

    /// <summary>
    /// Body sizes indexed by Size; dividing by 200 gives the collider radius, so 84 becomes 0.42.
    /// </summary>
    private static float[] sizeBody = { 84, 152, 152, 336, 252, 268 };
    /// <summary>
    /// Indexed by TitanType and used to scale the character sprite.
    /// </summary>
    private static float[] sizeTexture = { 190, 190, 270, 270, 270, 270 };

    /// <summary>
    /// Base sprite names indexed by Color; a negative Color leaves the base sprite empty.
    /// </summary>
    private static string[] TypeTexture = { "Img_BlockBase_R", "Img_BlockBase_B", "Img_BlockBase_Y", "Img_BlockBase_G", "Img_BlockBase_O" };

    /// <summary>
    /// These tables are indexed by TitanType; a margin of 0.6 makes Hit 1.6 times the collider
    /// radius.
    /// </summary>
    private static float[] hitMargin = { 0.6f, 0.6f, 0f, 0f, 0f };
    private static float[] hitMarginContinuous = { 0.6f, 0.6f, 0f, 0f, 0f };
    private static float[] hitMarginReturn = { 0.6f, 0.6f, 0f, 0f, 0f };
    private static float[] distanceRatio = { 1.6f, 1.6f, 1.2f };

    /// <summary>
    /// Each child sprite draws one order above the one before, so base, character and light stack
    /// in that order; Prepare runs last so the sheets exist before Initialize picks sprites.
    /// </summary>
    void Awake()
    {
        r2d = GetComponent<Rigidbody2D>();
        blockPoint = Utility.MakeInstance<BlockPoint>("Prefab/BlockPoint");
        blockPoint.Initialize(this);
        blockPoint.transform.SetParent(transform);
        blockLine = Utility.MakeInstance<BlockLine>("Prefab/BlockLine");
        blockLine.Initialize(this);
        blockLine.transform.SetParent(transform);
        SpriteObject0 = Utility.MakeInstance("Prefab/Sprite");
        SpriteObject0.transform.parent = transform;
        SpriteObject0.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        SpriteObject1 = Utility.MakeInstance("Prefab/Sprite");
        SpriteObject1.transform.parent = transform;
        SpriteObject1.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 2;
        SpriteObject2 = Utility.MakeInstance("Prefab/Sprite");
        SpriteObject2.transform.parent = transform;
        SpriteObject2.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 3;
        Prepare();
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
        Touchable = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) < 4;
    }

    void Update()
    {
        // While paused, nothing advances, including the spawn freeze and the break timers.
        if (CheckPause()) return;

        ModePreProcess();
        switch (Mode)
        {
            case modeNormal:
                // Counts down the spawn freeze; at zero the saved velocities are restored.
                if (pauseTimer > 0)
                {
                    pauseTimer--;
                    if (pauseTimer == 0)
                    {
                        Resume();
                    }
                }
                break;
            case modeDamage:
                // The block was damaged but is still alive: after wait frames it plays the vanish
                // effect, drops its coin and goes back to normal.
                wait--;

                if (wait <= 0)
                {
                    TaskColor.r = 2;
                    TaskColor.a = 1;

                    GameController.AddEffectBlockVanish(this);
                    ReleaseCoin();

                    PlayChainSE();
                    damageTimer = 40;
                    SetMode(modeNormal);
                }

                break;
            case modeBreak:
                // After wait frames the block leaves a size 0 bomb when BombType is 0 or more, or
                // otherwise a vanish effect. It records the break by round phase, Type and Size,
                // and leaves BlockList so it can no longer be picked.
                damageTimer = 0;
                wait--;

                if (wait <= 0)
                {
                    if (BombType >= 0)
                    {
                        GameController.GenerateBombBlock(BombType, 0, transform.position);
                    }
                    else
                    {
                        GameController.AddEffectBlockVanish(this);
                    }

                    GameController.RoundPhaseBlockCount[GameController.RoundPhase, Type, Size]++;
                    GameController.BlockList.Remove(this);

                    ReleaseCoin();

                    // Sizes 0 and 1 play the chain sound; larger sizes play a fixed sound and
                    // raise the titan profit event.
                    if (Size < 2)
                    {
                        PlayChainSE();
                    }
                    else
                    {
                        SoundController.PlayOneShot("se093");

                        GameController.AddEventTitanBlockProfit(this);
                    }

                    // The child sprites are cleared during the finish countdown, and the object is
                    // destroyed only when finishTimer runs out.
                    ReleaseTexture();
                    SetMode(modeFinish);
                }

                break;
            case modeFinish:
                finishTimer--;
                if (finishTimer <= 0)
                {
                    Finish();
                }
                break;
        }

        // This runs after the switch, so the 40 set when damage ends drops to 39 in the same
        // frame.
        if (damageTimer > 0)
        {
            damageTimer--;
        }

        ModePostProcess();
        Display();
    }

    private void Display()
    {
        TaskDisplay(Display_SC_);

        // 回転をそのままで光を表示する
        Quaternion rotation = transform.rotation;
        rotation.z = 0;
        SpriteObject2.transform.rotation = rotation;
    }

    /// <summary>
    /// Loads the three sheets from the res01 asset bundle when CommonController.EnableAssetBundleUI
    /// is set, and from Resources otherwise; every Awake of a Block or BombBlock runs it and
    /// replaces the arrays.
    /// </summary>
    public static void Prepare()
    {
        if (CommonController.EnableAssetBundleUI)
        {
            spritesHuman = AssetController.AssetBundleList["res01"].LoadAssetWithSubAssets<Sprite>("Charactor_Sheet_Nf_000");
            spritesTitan = AssetController.AssetBundleList["res01"].LoadAssetWithSubAssets<Sprite>("Charactor_Sheet_Tf_000");
            spritesTitanBig = AssetController.AssetBundleList["res01"].LoadAssetWithSubAssets<Sprite>("Static_Sheet_005");
        }
        else
        {
            spritesHuman = Resources.LoadAll<Sprite>("UIResources/aaa_Texture/Charactor_Sheet_Nf_000");
            spritesTitan = Resources.LoadAll<Sprite>("UIResources/aaa_Texture/Charactor_Sheet_Tf_000");
            spritesTitanBig = Resources.LoadAll<Sprite>("UIResources/aaa_Texture/Static_Sheet_005");
        }
    }

    /// <summary>
    /// Must follow Awake. Example with Size 0 and TitanType 0: radius 0.42, Hit and HitContinuous
    /// 0.672, Distance 0.672, base scale 84/114, character scale 84/190 (about 0.44) and light
    /// scale 0.5.
    /// </summary>
    public void Initialize(int number, int type, int titanType, int size, float life, int color, string character, Vector2 position, int pauseTimer)
    {
        Number = number;

        Type = type;
        TitanType = titanType;
        Size = size;
        Life = life;
        Color = color;
        Character = character;

        //　連鎖筐ぎぼんを微妙に回転
        Quaternion rotation = transform.rotation;
        rotation.z = UnityEngine.Random.Range(-1.0f, 1.0f);
        transform.rotation = rotation;

        TaskInitialize(TaskTypeBlock, type, modeNormal, position, new Vector2(1, 1), GetComponent<SpriteRenderer>().color);

        float size0 = sizeBody[Size] / 200;
        CircleCollider2D cc = GetComponent<CircleCollider2D>();
        cc.radius = size0;
        Hit = size0 * (1 + hitMargin[TitanType]);
        HitContinuous = size0 * (1 + hitMarginContinuous[TitanType]);
        HitReturn = size0 * (1 + hitMarginReturn[TitanType]);
        Distance = size0 * distanceRatio[TitanType];

        float sizeT = sizeBody[Size] / sizeBallTexture;
        SpriteObject0.transform.localScale = new Vector2(sizeT, sizeT);
        sizeT = sizeBody[Size] / sizeTexture[TitanType];
        SpriteObject1.transform.localScale = new Vector2(sizeT, sizeT);
        sizeT = sizeBody[Size] / sizeLightTexture;
        SpriteObject2.transform.localScale = new Vector2(sizeT, sizeT);
        ChangeTexture();

        ResetSelectedColor();

        damageTimer = 0;

        this.pauseTimer = pauseTimer;
        // With no delay, Resume makes the body dynamic again and reapplies the last saved
        // velocities.
        if (pauseTimer > 0)
        {
            Pause();
        }
        else
        {
            Resume();
        }

        Display();
    }

    public void Finish()
    {
        Utility.FinishInstance(gameObject);
    }

    /// <summary>
    /// Swaps identity and sprites only; the collider and hit ranges still follow the Size and
    /// TitanType used when they were last set.
    /// </summary>
    public void Change(int type, int titanType, int color, string character)
    {
        Type = type;
        TitanType = titanType;
        Color = color;
        Character = character;

        ChangeTexture();
    }

    /// <summary>
    /// TitanType 0 and 1 read the human or the titan sheet: the base by Color, the character by
    /// Character plus f, and a shared light sprite. TitanType 2 to 5 show one large sprite picked
    /// by the round's invasion titan index. A name not found gives a null sprite.
    /// </summary>
    public void ChangeTexture()
    {
        switch (TitanType)
        {
            case 0:
                if (Color < 0)
                {
                    SpriteObject0.GetComponent<SpriteRenderer>().sprite = null;
                }
                else
                {
                    SpriteObject0.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesHuman, (Sprite sprite) => sprite.name.Equals(TypeTexture[Color]));
                }
                SpriteObject1.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesHuman, (Sprite sprite) => sprite.name.Equals(Character + "f"));
                SpriteObject2.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesHuman, (Sprite sprite) => sprite.name.Equals("ch_light"));
                break;
            case 1:
                if (Color < 0)
                {
                    SpriteObject0.GetComponent<SpriteRenderer>().sprite = null;
                }
                else
                {
                    SpriteObject0.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesTitan, (Sprite sprite) => sprite.name.Equals(TypeTexture[Color]));
                }
                SpriteObject1.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesTitan, (Sprite sprite) => sprite.name.Equals(Character + "f"));
                SpriteObject2.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesTitan, (Sprite sprite) => sprite.name.Equals("ch_light"));
                break;
            case 2:
            case 3:
            case 4:
            case 5:
                SpriteObject0.GetComponent<SpriteRenderer>().sprite = null;
                SpriteObject1.GetComponent<SpriteRenderer>().sprite = Array.Find(spritesTitanBig, (Sprite sprite) => sprite.name.Equals(DefineEventTitan.BlockTexture[GameController.RoundInvasionTitanIndex]));
                SpriteObject2.GetComponent<SpriteRenderer>().sprite = null;
                break;
        }
    }

    public void ReleaseTexture()
    {
        SpriteObject0.GetComponent<SpriteRenderer>().sprite = null;
        SpriteObject1.GetComponent<SpriteRenderer>().sprite = null;
        SpriteObject2.GetComponent<SpriteRenderer>().sprite = null;
    }

    /// <summary>
    /// Replaces the block at once with a bomb of the same Size; unlike the break path, it skips the
    /// break count, the coin and the sounds.
    /// </summary>
    public void ChangeBomb(int type)
    {
        GameController.GenerateBombBlock(type, Size, transform.position);
        GameController.BlockList.Remove(this);
        Finish();
    }

    /// <summary>
    /// Saves and zeroes the motion and makes the body kinematic, so physics stops moving it until
    /// Resume.
    /// </summary>
    public void Pause()
    {
        resumeVelocity = r2d.velocity;
        resumeAngularVelocity = r2d.angularVelocity;
        r2d.velocity = Vector3.zero;
        r2d.angularVelocity = 0;
        r2d.isKinematic = true;
    }

    public void Resume()
    {
        r2d.velocity = resumeVelocity;
        r2d.angularVelocity = resumeAngularVelocity;
        r2d.isKinematic = false;
    }

    /// <summary>
    /// Restores full opacity as well as normal brightness, undoing the 0.33 alpha set on break.
    /// </summary>
    public void ResetSelectedColor()
    {
        TaskColor.a = 1;
        SetColor(1);
    }

    public void SetSelectedColor()
    {
        SetColor(1.5f);
    }

    /// <summary>
    /// Brightness pulses between 0.5 and 1.5 with RoundHelpDisplayTimer. A timer of 0.125 gives
    /// sin(π/2) = 1 and brightness 1.5, and the pattern repeats every 0.5.
    /// </summary>
    public void SetHelpColor()
    {
        SetColor(Mathf.Sin((GameController.RoundHelpDisplayTimer / 0.25f) * Mathf.PI) * 0.5f + 1);
    }

    public void SetDarkColor()
    {
        SetColor(0.5f);
    }

    /// <summary>
    /// Halves the value into r, g and b, then copies all of TaskColor, alpha included, to the three
    /// child sprites; 1 gives 0.5, 1.5 gives 0.75 and 0.5 gives 0.25.
    /// </summary>
    public void SetColor(float color)
    {
        TaskColor.r = TaskColor.g = TaskColor.b = color / 2;
        SpriteObject0.GetComponent<SpriteRenderer>().color = TaskColor;
        SpriteObject1.GetComponent<SpriteRenderer>().color = TaskColor;
        SpriteObject2.GetComponent<SpriteRenderer>().color = TaskColor;
    }

    /// <summary>
    /// Recomputes the collider, the hit ranges and the child scales from a body size that
    /// Utility.GetValueByRatio derives from level and the Size 0 and Size 1 sizes; Size changes
    /// only when level is exactly 1.
    /// </summary>
    public void SetGiganticScale(float level)
    {
        float value = Utility.GetValueByRatio(level, sizeBody[0], sizeBody[1]);

        float size0 = value / 200;
        CircleCollider2D cc = GetComponent<CircleCollider2D>();
        cc.radius = size0;
        Hit = size0 * (1 + hitMargin[TitanType]);
        HitContinuous = size0 * (1 + hitMarginContinuous[TitanType]);
        HitReturn = size0 * (1 + hitMarginReturn[TitanType]);
        Distance = size0 * distanceRatio[TitanType];

        float sizeT = value / sizeBallTexture;
        SpriteObject0.transform.localScale = new Vector2(sizeT, sizeT);
        sizeT = value / sizeTexture[TitanType];
        SpriteObject1.transform.localScale = new Vector2(sizeT, sizeT);
        sizeT = value / sizeLightTexture;
        SpriteObject2.transform.localScale = new Vector2(sizeT, sizeT);

        if (level == 1)
        {
            Size = 1;
        }
    }

    /// <summary>
    /// These orders set only the root renderer; the child sprites keep the orders they got from it
    /// in Awake.
    /// </summary>
    public void ResetOrder()
    {
        SetOrder(1000);
    }
    public void SetOrderUpper()
    {
        SetOrder(2000);
    }
    public void SetOrder(int order)
    {
        GetComponent<Renderer>().sortingOrder = order;
    }

    // ダメージを受けた場合は継続し、0で初めて消滅
    public bool Damage(float damage, int wait, int finishTimer, int bombType, int effectType, int chain, int chainLast, int seNumber)
    {
        // A live block stores wait, chain data and the sound number, enters damage mode and
        // returns false. A dead block also stores the bomb and effect types and breaks. Life 3
        // with damage 1 leaves 2 and returns false; Life 1 with damage 2 clamps to 0 and returns
        // true.
        Life -= damage;
        if (Life < 0)
        {
            Life = 0;
        }
        if (Life > 0)
        {
            this.wait = wait;

            this.chain = chain;
            this.chainLast = chainLast;

            SeNumber = seNumber;

            TaskColor.a = 1;
            SetMode(modeDamage);

            return false;
        }

        this.wait = wait;
        // The finish countdown starts only after wait is spent, so subtracting wait makes the
        // whole break last about finishTimer frames; wait 10 and finishTimer 30 give 10 break
        // frames and 20 finish frames.
        this.finishTimer = finishTimer - wait;

        this.chain = chain;
        this.chainLast = chainLast;

        SeNumber = seNumber;

        BombType = bombType;
        EffectType = effectType;

        // ブロックを半透明にする
        TaskColor.a = 0.33f;
        SetMode(modeBreak);

        return true;
    }

    /// <summary>
    /// In normal mode this ends a spawn freeze at once. In break or finish mode it zeroes both
    /// timers so the next frames complete the break and destroy the object. Damage mode is not
    /// changed.
    /// </summary>
    public void CancelWait()
    {
        if(Mode == modeNormal)
        {
            if(pauseTimer > 0)
            {
                pauseTimer = 0;
                Resume();
            }
        }
        else if (Mode == modeBreak || Mode == modeFinish)
        {
            wait = 0;
            finishTimer = 0;
        }
    }

    /// <summary>
    /// True while the block is leaving the board or still frozen from spawn.
    /// </summary>
    public bool CheckBreaking()
    {
        return Mode != modeNormal || pauseTimer > 0;
    }

    public void PlayChainSE()
    {
        // Silent when chain is zero; otherwise plays se followed by SeNumber padded to three
        // digits, so 5 becomes se005.
        if (chain != 0)
        {
            SoundController.PlayOneShot("se" + string.Format("{0:000}", SeNumber));
        }
    }

    public void GenerateCoin(int value)
    {
        // Only positive values create a coin.
        if (value > 0)
        {
            chainCoin = ChainCoin.Initialize(this, value);
        }
    }

    public void ReleaseCoin()
    {
        // ReleaseCoin and VanishCoin both drop the reference, so a second call of either does
        // nothing.
        if (chainCoin != null)
        {
            chainCoin.Release();
            chainCoin = null;
        }
    }

    public void VanishCoin()
    {
        if (chainCoin != null)
        {
            chainCoin.Vanish();
            chainCoin = null;
        }
    }

}
