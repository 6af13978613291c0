/*
 * Holds the fields every quest entry shares; ToString prints only the ID and name, as in "ID:3
 * name:Daily".
 */
using System.Collections.Generic;

public class FBQuestBase
{
	public override string ToString()
	{
		return string.Format("ID:{0} name:{1}", this.ID, this.name);
	}

	public int ID;

	public string name;

	public string iconPath;

	public string des;

	public string condition;

	public int refresh;

	public int activy;

	public List<RewardData> rlist;

	public int Jump;

	public int orderID;
}
