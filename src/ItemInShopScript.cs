using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Refreshes the static item count label every frame.
/// </summary>
public class ItemInShopScript : MonoBehaviour
{

    public Text numItem;

    // Use this for initialization
    void Start()
    {
        numItem.text = DataScript.item + "";
    }

    // Update is called once per frame
    void Update()
    {
        numItem.text = DataScript.item + "";
    }
}
