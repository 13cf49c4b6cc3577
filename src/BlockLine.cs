/*
 * Draws the connector from its block to the next block in GameController.SelectedBlockList; it is
 * hidden when the block is inactive, unselected or last. Each frame it is placed at the midpoint,
 * stretched along y by the distance divided by 0.6, and turned toward the next block.
 */
using UnityEngine;

public class BlockLine : MonoBehaviour
{
    private const float textureSize = 0.6f;

    private Block block;

    void Awake()
    {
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
        if (!block.gameObject.activeSelf)
        {
            GetComponent<Renderer>().enabled = false;
            return;
        }
        int id = GameController.SelectedBlockList.IndexOf(block);

        // Only a block with a successor in the selection gets a line, so n selected blocks show n
        // - 1 lines.
        if (id >= 0 && id <= GameController.SelectedBlockList.Count - 2)
        {
            GetComponent<Renderer>().enabled = true;
            Block block1 = GameController.SelectedBlockList[id + 1];
            Vector2 position = (block.transform.position + block1.transform.position) / 2;
            transform.position = position;
            float scale = GetScale(block, block1);
            transform.localScale = new Vector3(1, scale, 1);
            transform.eulerAngles = new Vector3(0, 0, GetAngle(block, block1));
        }
        else
        {
            GetComponent<Renderer>().enabled = false;
        }
    }

    public float GetAngle(Block block0, Block block1)
    {
        // Atan2 with x first measures the direction clockwise from straight up, as a fraction of a
        // half turn. With the next block straight up this gives 0, so 180 degrees; straight right
        // gives 0.5, so 90 degrees.
        float angle = Mathf.Atan2(block1.transform.position.x - block0.transform.position.x, block1.transform.position.y - block0.transform.position.y) / Mathf.PI;
        return (1 - angle) * 180;
    }

    public float GetScale(Block block0, Block block1)
    {
        float x = block1.transform.position.x - block0.transform.position.x;
        float y = block1.transform.position.y - block0.transform.position.y;
        // A gap of 1.2 units gives a y scale of 2.
        return Mathf.Sqrt(x * x + y * y) / textureSize;
    }

    public void Initialize(Block block)
    {
        this.block = block;
        GetComponent<Renderer>().enabled = false;
    }
}
