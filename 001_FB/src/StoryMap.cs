/*
 * One map on the story map. SetData stores that map's Story list and refreshes its UI, and IsEmpty
 * is true until a list has been set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CHSocket;

public class StoryMap : MonoBehaviour
{
	public int m_MapID;//请保持ID的唯一性
	public Text txt_sign;

    public List<Story> storyList;

	public void SetData(List<Story> _storyList)
	{
        storyList = _storyList;
        UpdateUI();
    }

	private void UpdateUI()
    {
    }

    public bool IsEmpty()
    {
        return storyList == null;
    }

    public void SetUINull()
    {
    }
}
