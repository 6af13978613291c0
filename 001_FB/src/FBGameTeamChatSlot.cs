/*
 * ScrollableCell subclass with no members, so it behaves exactly as its base.
 */
using UnityEngine;

public class FBGameTeamChatSlot : ScrollableCell
{

}
