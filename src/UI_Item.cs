/*
 * Copies the static DataScript.item value into the label at Start and whenever UpdateItem is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows DataScript.item.
/// </summary>
public class UI_Item : MonoBehaviour
{
    public static UI_Item instance;
    public Text text;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateItem();
    }

    public void UpdateItem()
    {
        text.text = DataScript.item + "";
    }
}
