/*
 * Holds one hero's model id with its levels before and after a match.
 */
using UnityEngine;

public class ResultLevelUpData {
	public int model;//基因ID
	public int preLevel;
	public int currentLevel;
}
