/*
 * Rebuilds two shop grids on demand. The skin grid gets one slot prefab for each entry in
 * FE_GameShop.recommendGoodsList, and the hot grid gets one for each entry in hotGoodsList. Each
 * grid's RectTransform is then resized to fit its slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendShop : MonoBehaviour
{

    public GridLayoutGroup skinGrid;
    public GameObject skinSlot;

    public GridLayoutGroup hotGrid;
    public GameObject hotSlot;

    /// <summary>
    /// 显示推荐商城
    /// </summary>
    public void ShowRecommendShop()
    {
        UpdateUI();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void UpdateUI()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // walks the old children.
        for (int i = 0; i < skinGrid.transform.childCount; ++i)
        {
            Destroy(skinGrid.transform.GetChild(i).gameObject);
        }
        int initCount = FE_GameShop.recommendGoodsList.Count;
        for (int i = 0; i < FE_GameShop.recommendGoodsList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(skinSlot, Vector3.zero, Quaternion.identity) as GameObject;
            // SetParent keeps world placement by default, so the local position and scale are
            // reset after it.
            go.transform.SetParent(skinGrid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }

        skinGrid.transform.localPosition = Vector3.zero;
        // The width covers the items beyond the first three: 5 items with 200-wide cells and 10
        // spacing give 2*200 + 1*10 = 410.
        skinGrid.GetComponent<RectTransform>().sizeDelta = new Vector2((initCount - 3) * skinGrid.cellSize.x + (initCount - 4) * skinGrid.spacing.x, 0.0f);

        for (int i = 0; i < hotGrid.transform.childCount; ++i)
        {
            Destroy(hotGrid.transform.GetChild(i).gameObject);
        }
        int initCount1 = FE_GameShop.hotGoodsList.Count;
        for (int i = 0; i < FE_GameShop.hotGoodsList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(hotSlot, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(hotGrid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }

        hotGrid.transform.localPosition = Vector3.zero;
        // The height stacks every item: 4 items with 100-high cells and 8 spacing give 400 + 3*8 =
        // 424.
        hotGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, initCount1 * hotGrid.cellSize.y + (initCount1 - 1) * hotGrid.spacing.y);
    }
}
