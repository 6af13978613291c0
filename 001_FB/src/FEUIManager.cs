/*
 * Declares FEUIManager as an empty class with no members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class FEUIManager
{


}
