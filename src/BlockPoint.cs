/*
 * Marks its block while the block is in GameController.SelectedBlockList. Earlier picks get the
 * plain sprite, and the last pick gets the lead sprite, turned toward the previous pick. Both
 * sprites are static and loaded by the first instance's Awake.
 */
using UnityEngine;

public class BlockPoint : MonoBehaviour
{
    private Block block;
    static private Sprite spriteNormal;
    static private Sprite spriteLead;

    void Awake()
    {
        if (spriteNormal == null)
        {
            spriteNormal = Resources.Load<Sprite>("Texture/blockpoint");
            spriteLead = Resources.Load<Sprite>("Texture/blockpoint2");
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (block == null)
        {
            return;
        }
        Display();
    }

    private void Display()
    {
        Renderer rend = GetComponent<Renderer>();
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (!block.gameObject.activeSelf)
        {
            rend.enabled = false;
            return;
        }
        transform.position = block.transform.position;
        int total = GameController.SelectedBlockList.Count;
        int id = GameController.SelectedBlockList.IndexOf(block);

        if (id == -1)
        {
            rend.enabled = false;
            return;
        }
        else if (total == 1)
        {
            sprite.sprite = spriteNormal;
            rend.enabled = true;
        }
        else if (id >= 0 && id <= total - 2)
        {
            sprite.sprite = spriteNormal;
            rend.enabled = true;
        }
        else if (id == total - 1)
        {
            sprite.sprite = spriteLead;
            Block block1 = GameController.SelectedBlockList[id - 1];
            transform.eulerAngles = new Vector3(0, 0, GetAngle(block, block1));
            rend.enabled = true;
        }
    }

    public float GetAngle(Block block0, Block block1)
    {
        float angle = Mathf.Atan2(block1.transform.position.x - block0.transform.position.x, block1.transform.position.y - block0.transform.position.y) / Mathf.PI;
        return (1 - angle) * 180;
    }

    public void Initialize(Block block)
    {
        this.block = block;
        GetComponent<Renderer>().enabled = false;
    }
}
