/*
 * Shows an enlarged copy of a block's base and character sprites and follows the block's position
 * and rotation each frame. Set copies the sprites and their scales and starts the cursor at 1.4
 * for a pop-up or 1.06 otherwise. Update then shrinks it by 0.03 per frame, down to 1.06.
 */
using UnityEngine;

public class BlockCursor : MonoBehaviour
{
    private GameObject SpriteObject0;
    private GameObject SpriteObject1;

    private Block block;
    private float scale;
    private float scaleMin;
    private float scaleMax;
    private float scaleAdd;

    void Awake()
    {
        SpriteObject0 = Utility.MakeInstance("Prefab/Sprite");
        SpriteObject0.transform.parent = transform;
        SpriteObject0.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        SpriteObject1 = Utility.MakeInstance("Prefab/Sprite");
        SpriteObject1.transform.parent = transform;
        SpriteObject1.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 2;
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
        // From 1.4 it takes 12 frames to settle: 11 steps reach 1.07, and the next clamps to 1.06.
        scale += scaleAdd;
        if (scale < scaleMin)
        {
            scale = scaleMin;
        }
        if (scale > scaleMax)
        {
            scale = scaleMax;
        }
        Display();
    }

    private void Display()
    {
        transform.position = block.transform.position;
        transform.localScale = new Vector3(scale, scale, scale);
        transform.eulerAngles = block.transform.eulerAngles;
    }

    public void Initialize()
    {
        Reset();
    }

    /// <summary>
    /// Hides all three renderers but keeps the block, so Update still moves the hidden cursor with
    /// it.
    /// </summary>
    public void Reset()
    {
        GetComponent<Renderer>().enabled = false;
        SpriteObject0.GetComponent<Renderer>().enabled = false;
        SpriteObject1.GetComponent<Renderer>().enabled = false;
    }

    public void Set(Block block, bool popUp)
    {
        GetComponent<Renderer>().enabled = true;
        this.block = block;
        scaleMin = 1.06f;
        scaleMax = 1.4f;
        scaleAdd = -0.03f;
        if (popUp)
        {
            scale = scaleMax;
        }
        else
        {
            scale = scaleMin;
        }
        // The block child's world scale becomes this child's local scale, so the copy matches the
        // block's on-screen size before the cursor's own scale is applied.
        SpriteObject0.transform.localScale = block.SpriteObject0.transform.lossyScale;
        SpriteObject0.GetComponent<Renderer>().enabled = true;
        SpriteObject0.GetComponent<SpriteRenderer>().sprite = block.SpriteObject0.GetComponent<SpriteRenderer>().sprite;
        SpriteObject1.transform.localScale = block.SpriteObject1.transform.lossyScale;
        SpriteObject1.GetComponent<Renderer>().enabled = true;
        SpriteObject1.GetComponent<SpriteRenderer>().sprite = block.SpriteObject1.GetComponent<SpriteRenderer>().sprite;
        Display();
    }
}
