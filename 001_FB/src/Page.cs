/*
 * Holds one page's index and grid size. On Awake it swaps in Ipad_row and Ipad_column when
 * PublicGameData.IfPad is set, then applies the column count to the GridLayoutGroup. Count gives
 * the number of slots per page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Page : MonoBehaviour,IComparable
{

    public int index;
    public GridLayoutGroup grid;
    public int row;
    public int column;
    public int Ipad_row;
    public int Ipad_column;

    void Awake()
    {
        if (PublicGameData.IfPad)
        {
            this.row = this.Ipad_row;
            this.column = this.Ipad_column;
        }
        grid.constraintCount = column;
    }

    public int Count
    {
        get
        {
            // For 3 rows and 4 columns this gives 12 slots.
            return row * column;
        }
    }

    public void CreateAPage() { }
    public void SetLayoutFalse()
    {
        grid.enabled = false;
    }

    /// <summary>
    /// Updates only the fields; grid.constraintCount keeps the value set in Awake.
    /// </summary>
    public void InitPage(int _row, int _column)
    {
        this.row = _row;
        this.column = _column;
    }

    /// <summary>
    /// Orders pages by index, ascending. Anything other than a Page
    /// throws.
    /// </summary>
    public int CompareTo(object other_page)
    {
        Page _other_page = other_page as Page;
        return this.index.CompareTo(_other_page.index);
    }
}
