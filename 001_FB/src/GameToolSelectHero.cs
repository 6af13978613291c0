/*
 * Opens the hero picker by activating itself and filling its scroll area with
 * CharacterDataManager.characterList; a background click closes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameToolSelectHero : MonoBehaviour
{
	public ScrollableAreaController heroSelectSac;

	public void Init()
	{
		gameObject.SetActive(true);
		List<CharacterData> heroList = CharacterDataManager.characterList;
        heroSelectSac.InitializeWithData(heroList);
	}

	public void OnClickBgBtn()
	{
		Close();
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}

}
