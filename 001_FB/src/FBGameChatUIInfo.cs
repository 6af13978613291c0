/*
 * An empty MonoBehaviour with no fields or methods, so it can serve only as a marker on a
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBGameChatUIInfo : MonoBehaviour
{

}
