/*
 * Shows and hides notification panels that are direct children of this object, looked up by their
 * GameObject names. Show can hide the others first. A timed Show hides everything after a delay,
 * and Print writes text into the MessageBox child before showing it for a while.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using LuaInterface;


namespace FB
{
public class UINotifyings : MonoBehaviour 
    {
	const string MESSAGE_BOX = "MessageBox";
		Dictionary<string,GameObject> notifies = new Dictionary<string,GameObject> ();
		public void Awake()
		{
			// Child names must be unique, since adding a repeated key throws.
			for (int i = 0; i < transform.childCount; ++ i)
			{
				notifies.Add( transform.GetChild(i).gameObject.name, transform.GetChild(i).gameObject );
			}
		}
		
		public void Hide( string name)
		{
			if( false == gameObject.activeInHierarchy)
			{
				return;
			}
			
			GameObject _child = GetChild(name);
			_child.SetActive(false);
		}
		public void HideAll()
		{
			if( false == gameObject.activeInHierarchy)
			{
				return;
			}
			
			foreach (KeyValuePair<string,GameObject> keyValue in notifies) 
			{
				GameObject _child = keyValue.Value;
				_child.SetActive(false);
			}
		}
		
		GameObject GetChild(string childName)
		{
			return notifies.ContainsKey (childName) ? notifies[childName] : null;
		}


		public void Show( string name, bool hideOthers = true)
		{
			if( false == gameObject.activeInHierarchy)
			{
				return;
			}
			
			if( true == hideOthers)
			{
				// Stopping coroutines here also cancels an earlier timed hide or delayed show, so
				// neither can close or reopen panels after the new one appears.
				StopAllCoroutines();
				HideAll();
			}
			GameObject _child = GetChild(name);
			if(_child)
			{
				// Defense and Offense panels appear half a second later.
				if( _child.name == "Defense" || _child.name == "Offense"){
					StartCoroutine (DelayeShow(_child));
				}else
					_child.SetActive(true);
			}
		}
		public void Show( string name, float duration)
		{
			if( false == gameObject.activeInHierarchy)
			{
				return;
			}
			
			Show (name, true);
			StartCoroutine( DelayedHideAll ( duration ));
		}
		public void Print( string message, float duration)
		{
			// Requires a MessageBox child that carries a Text component.
			GetChild(MESSAGE_BOX).GetComponent<Text>().text = message;
			Show (MESSAGE_BOX, duration);
		}
		
		private IEnumerator DelayedHideAll( float delay = 1.0f)
		{
			yield return new WaitForSeconds ( delay );
			HideAll ();
		}

		private IEnumerator DelayeShow(GameObject obj)
		{
			yield return new WaitForSeconds(0.5f);
			obj.SetActive (true);
		}
}
}
