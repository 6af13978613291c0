/*
 * Declares a ScrollableCell subtype with no members of its own; all its behaviour comes from the
 * base class.
 */
using UnityEngine;

public class MatchChatSlot : ScrollableCell
{
}
