/*
 * Declares a chat slot type with no members beyond those of ScrollableCell.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBGameChatSlot : ScrollableCell
{

}
