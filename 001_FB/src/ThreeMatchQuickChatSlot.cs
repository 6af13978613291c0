/*
 * An empty MonoBehaviour that adds no fields or behaviour to its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeMatchQuickChatSlot : MonoBehaviour
{
}
