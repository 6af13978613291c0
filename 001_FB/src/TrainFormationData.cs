/*
 * Plain data holders for training teams: one record per team with up to three player ids and their
 * names, a difficulty and text, plus a group that collects such records under one difficulty
 * value.
 */
using System.Collections.Generic;

public class TrainFormationData
{
	public int id;

	public string title;

	public int player1;

	public int player2;

	public int player3;

	public string name1;

	public string name2;

	public string name3;

	public int dif;

	public string desc;
}

public class TrainDiffData
{
	public int diff;

	public List<TrainFormationData> TrainList = new List<TrainFormationData>();
}
