/*
 * Empty UI component; it holds no fields and adds no behaviour.
 */
using UnityEngine;

public class FBGameClubChatSlot : MonoBehaviour 
{

}
