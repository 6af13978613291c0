/// <summary>
/// 球员某一等级的属性，addAttributeData 为相对上一级的增加值
/// </summary>
public class PlayerAttributeData
{
    /// <summary>
    /// Each increase pairs with the stat of the same name below plus an Add suffix, for example
    /// dunkAdd with dunk.
    /// </summary>
    public class AddAttributeData
    {
        public float dunkAdd;
        public float layInShotAdd;
        public float perimeterShotAdd;
        public float threepointShotAdd;
        public float stealAdd;
        public float blockAdd;
        public float reboundAdd;
        public float bodyAdd;
        public float dribbleAdd;
        public float passAdd;
        public float jumpAdd;
        public float speedAdd;
        public float spiritAdd;
        public float consumeAdd;
    }

    public int uid;
    public int level;
    public float dunk;
    public float layInShot;
    public float perimeterShot;
    public float threepointShot;
    public float steal;
    public float block;
    public float rebound;
    public float body;
    public float dribble;
    public float pass;
    public float jump;
    public float speed;
    public float spirit;
    public float consume;
    /// <summary>
    /// Created with every increase at 0, so a level without increase data reads as no change rather
    /// than null.
    /// </summary>
    public AddAttributeData addAttributeData = new AddAttributeData();
}
