/*
 * Shrinks each shop item as it moves sideways from the items panel and, within half a unit of it,
 * makes it the ShopMenu's current item: its name is shown, then selection is turned on if it is
 * unlocked, or turned off with its gem price shown if not. Dragging an item slides its whole row
 * with the pointer, and the material shows the hoop or ball unlock flag at its index.
 */
using UnityEngine;

public class ScaleTowardsMiddle : MonoBehaviour
{
    public ShopMenu shopScript;
    public int num;
    public int price;
    public string itemName;
    public Material lockedMaterial;
    public Material unlockedMaterial;

    float mouseX;

    void Start()
    {
        UpdateMaterial();
    }

    void Update()
    {
        // The middle is the items panel, the row's parent; an item 2 units away is at half size.
        float dist = Mathf.Abs(transform.position.x - transform.parent.parent.position.x);
        // Lerp clamps the fraction, so beyond 2 units the scale stays 0.5; at 1 unit it is 0.75.
        transform.localScale = Vector3.one * Mathf.Lerp(1, 0.5f, dist / 2);

        // The scaleScript check updates the shop only when this item takes over, not on every
        // frame it stays centred.
        if (dist < 0.5f && shopScript.scaleScript != this)
        {
            shopScript.scaleScript = this;
            shopScript.itemNum = num;
            shopScript.UpdateItemDescription(itemName);
            if (Unlocked())
            {
                shopScript.TurnOff();
                shopScript.ToggleSelect(true);
            }
            else
            {
                shopScript.ToggleSelect(false);
                shopScript.UpdateGemValue(price);
            }
        }
    }

    void OnMouseDown()
    {
        mouseX = Input.mousePosition.x;
    }

    void OnMouseDrag()
    {
        // Pixels per world unit along x, so the row follows the pointer.
        Vector3 row = transform.parent.position;
        float unit = Camera.main.WorldToScreenPoint(row + Vector3.right).x - Camera.main.WorldToScreenPoint(row).x;
        transform.parent.position = row + Vector3.right * (Input.mousePosition.x - mouseX) / unit;
        mouseX = Input.mousePosition.x;
    }

    public void UpdateMaterial()
    {
        GetComponent<Renderer>().material = Unlocked() ? unlockedMaterial : lockedMaterial;
    }

    bool Unlocked()
    {
        if (shopScript.item == "Hoop")
        {
            return SaveLoad.instance.hoopUnlocks[num];
        }
        return SaveLoad.instance.ballUnlocks[num];
    }
}
