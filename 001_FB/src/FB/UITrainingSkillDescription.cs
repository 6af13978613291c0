/*
 * Pages through a localized skill description split into steps, with previous and next buttons and
 * a position indicator. Stepping past the last page switches training to SkillPlay instead of
 * showing a page.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


namespace FB
{
    public class UITrainingSkillDescription : MonoBehaviour 
	{
		char[] seperators = new char[]{'{','}'};
		int maxCount;
		int current;
		string[] descriptions;

		[SerializeField]
		Text uiDescription;
		[SerializeField]
		Text indicator;

		[SerializeField]
		Button preve;
		[SerializeField]
		Button next;

        public void Generate (string key)
        {
			// Drive description by '{}' marker.
			descriptions = Localization.Localize(key).Split(seperators, StringSplitOptions.RemoveEmptyEntries);
            
			// Text between and around braces becomes pages and empty parts are dropped, so
			// "{Aim}{Shoot}" gives two pages and "A{B}C" gives three.
			current = 0;

			maxCount = descriptions.Length;
			gameObject.SetActive(true);
			UpdateUI();
        }

		void UpdateUI()
		{
			uiDescription.text = descriptions[current];
			// The indicator counts from 1, so the first of three pages shows 1/3.
			indicator.text = string.Format("{0}/{1}", current+1, maxCount);

			if (current <= 0)
			{
				preve.interactable = false;
			}
			else
			{
				preve.interactable = true;
			}
		}

		public void OnPrevClicked()
		{
			--current;

			if (current <= 0)
			{
				current = 0;
			}

			UpdateUI();
		}

		public void OnNextClicked()
		{
			++current;

			// The next button stays clickable on the last page, so the following press ends the
			// description.
			if (current >= maxCount)
			{
				Singleton<GameManager>.Instance.trainingManager.UpdateTrainingState(TrainingManager.State.SkillPlay);
				
			}
			else
			{
				UpdateUI();
			}
		}
    }
}
