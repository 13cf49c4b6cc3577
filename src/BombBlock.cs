/*
 * Drives a bomb piece that moves like a Block. Initialize sizes its collider and sprite from Size,
 * freezes or releases the body, and picks its sprite. Break starts a countdown, after which the
 * bomb is counted, a sound plays and the object is destroyed. Its sprite is looked up in Block's
 * human or titan sheet by Phase on each Display, alternating between two names as GeneralTimer
 * changes. Awake calls Block.Prepare so those sheets load even before any Block exists.
 */
using UnityEngine;
using System;

public class BombBlock : TaskObject
{
    //　半径114のテクスチャなので調整
    public const float sizeTexture = 114;
    /// <summary>
    /// Type values select a TypeTexture row and index the per-phase bomb count.
    /// </summary>
    public const int CountOfType = 5;
    public const int TypeNormal = 0;
    public const int TypeTime = 1;
    public const int TypeExp = 2;
    public const int TypeCoin = 3;
    public const int TypeScore = 4;

    /// <summary>
    /// With no margin, Hit equals the collider radius, and Distance is 1.6 times it.
    /// </summary>
    private const float hitMargin = 0;
    private const float distanceRatio = 1.6f;

    private const int modeNormal = 0;
    private const int modeBreak = 1;

    public GameObject SpriteObject;
    public int Size;
    public GameObject EffectObject;
    public float Hit;
    public float Distance;
    public bool Touchable;
    public int Phase;
    private int wait;

    private int pauseTimer;

    /// <summary>
    /// Size 0 gives radius 0.52 and a sprite scale of 104/114, about 0.91; Size 1 gives radius 0.96
    /// and a scale of about 1.68.
    /// </summary>
    public static float[] sizeBody = { 104, 192 };

    /// <summary>
    /// One row per Type, each with two frame names; only the Normal row has two different frames,
    /// so only that type visibly alternates.
    /// </summary>
    public static string[,] TypeTexture = {
        //  人類側のハンドルアイテム
        {"Img_SPBlock_Bomb_N", "Img_SPBlock_Bomb_R"},
        //　巨人側のハンドルアイテム
        {"Img_SPBlock_Time","Img_SPBlock_Time"},
        {"Img_SPBlock_Exp","Img_SPBlock_Exp"},
        {"Img_SPBlock_Coin","Img_SPBlock_Coin"},
        {"Img_SPBlock_Score","Img_SPBlock_Score"}
    };

    private Rigidbody2D r2d;
    private Vector2 resumeVelocity;
    private float resumeAngularVelocity;

    void Awake()
    {
        r2d = GetComponent<Rigidbody2D>();
        SpriteObject = Utility.MakeInstance("Prefab/Sprite");
        SpriteObject.transform.parent = transform;
        SpriteObject.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        Block.Prepare();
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
        // While paused, neither the freeze nor the break countdown advances.
        if (CheckPause()) return;

        ModePreProcess();
        switch (Mode)
        {
            case modeNormal:
                if (pauseTimer > 0)
                {
                    pauseTimer--;
                    if (pauseTimer == 0)
                    {
                        Resume();
                    }
                }
                break;
            case modeBreak:
                // After wait frames it counts the break for the current round phase and Type,
                // plays the sound and destroys the object.
                wait--;
                if (wait <= 0)
                {
                    GameController.RoundPhaseBombCount[GameController.RoundPhase, Type]++;

                    SoundController.PlayOneShot("se055");
                    Finish();
                }
                break;
        }

        ModePostProcess();
        Display();
    }

    private void Display()
    {
        TaskDisplay(Display__C_);
        ChangeTexture();
        if (EffectObject != null)
        {
            // EffectObject goes to the world position scaled by 100.
            EffectObject.transform.position = new Vector2(transform.position.x * 100, transform.position.y * 100);
        }
    }

    public void Initialize(int number, int type, int size, Vector2 position, GameObject effectObject, int phase, int pauseTimer)
    {
        Number = number;
        Type = type;
        Size = size;
        EffectObject = effectObject;

        //　連鎖筐ぎぼんを微妙に回転
        Quaternion rotation = transform.rotation;
        rotation.z = UnityEngine.Random.Range(-1.0f, 1.0f);
        transform.rotation = rotation;

        TaskInitialize(TaskTypeBlock, type, modeNormal, position, new Vector2(1, 1), GetComponent<SpriteRenderer>().color);

        float size0 = sizeBody[Size] / 200;
        CircleCollider2D cc = GetComponent<CircleCollider2D>();
        cc.radius = size0;
        Hit = size0 * (1 + hitMargin);
        Distance = size0 * distanceRatio;

        float sizeT = sizeBody[Size] / sizeTexture;
        SpriteObject.transform.localScale = new Vector2(sizeT, sizeT);

        ResetSelectedColor();
        // Int Range excludes the upper bound, so this is 0 to 23; bombs placed together start at
        // different points of the 24-count frame cycle ChangeTexture uses.
        GeneralTimer = UnityEngine.Random.Range(0, 24);

        Phase = phase;
        ChangeTexture();

        this.pauseTimer = pauseTimer;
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

    public void ChangePhase(int phase)
    {
        Phase = phase;
        ChangeTexture();
    }

    /// <summary>
    /// The frame column is (GeneralTimer / 12) mod 2, so 0 to 11 gives column 0 and 12 to 23 gives
    /// column 1. Phase 0 reads the human sheet and Phase 1 the titan sheet; any other Phase leaves
    /// the sprite as it was.
    /// </summary>
    public void ChangeTexture()
    {
        switch (Phase)
        {
            case 0:
                SpriteObject.GetComponent<SpriteRenderer>().sprite = Array.Find(Block.spritesHuman, (Sprite sprite) => sprite.name.Equals(TypeTexture[Type, ((int)GeneralTimer / 12) % 2]));
                break;
            case 1:
                SpriteObject.GetComponent<SpriteRenderer>().sprite = Array.Find(Block.spritesTitan, (Sprite sprite) => sprite.name.Equals(TypeTexture[Type, ((int)GeneralTimer / 12) % 2]));
                break;
        }
    }

    /// <summary>
    /// Saves and zeroes the motion and makes the body kinematic; Resume restores the saved values,
    /// so a bomb that was never paused restarts from rest.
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

    public void ResetSelectedColor()
    {
        TaskColor.a = 1;
        SetColor(1);
    }

    public void SetSelectedColor()
    {
        // Halved, this gives full brightness 1, against 0.5 when not selected.
        SetColor(2);
    }

    public void SetDarkColor()
    {
        SetColor(0.5f);
    }

    public void SetColor(float color)
    {
        TaskColor.r = TaskColor.g = TaskColor.b = color / 2;
        SpriteObject.GetComponent<SpriteRenderer>().color = TaskColor;
    }

    /// <summary>
    /// Resizes the collider, Hit, Distance and the sprite from a size derived from level and the
    /// two body sizes; Size is set to 1 only when level is exactly 1.
    /// </summary>
    public void SetGiganticScale(float level)
    {

        float value = Utility.GetValueByRatio(level, sizeBody[0], sizeBody[1]);

        float size0 = value / 200;
        CircleCollider2D cc = GetComponent<CircleCollider2D>();
        cc.radius = size0;
        Hit = size0 * (1 + hitMargin);
        Distance = size0 * distanceRatio;

        float sizeT = value / sizeTexture;
        SpriteObject.transform.localScale = new Vector2(sizeT, sizeT);

        if (level == 1)
        {
            Size = 1;
        }
    }

    /// <summary>
    /// These orders set only the root renderer; the child sprite keeps the order it got in Awake.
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

    /// <summary>
    /// Starts the explosion effect at once, while the translucent object stays for wait more frames
    /// before Update destroys it.
    /// </summary>
    public void Break(int wait)
    {
        this.wait = wait;

        // ブロックを半透明にする
        TaskColor.a = 0.33f;
        SetMode(modeBreak);

        GameController.AddEffectBombExplose(this);
    }

    /// <summary>
    /// True while breaking or still frozen from spawn.
    /// </summary>
    public bool CheckBreaking()
    {
        return Mode != modeNormal || pauseTimer > 0;
    }

}
