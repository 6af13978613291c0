/// <summary>
/// One row of the server's AI attribute table: an AI character's weight for each action (the
/// AIProb of its CharacterInfo), for the normal (hard 0) or the hard AI.
/// </summary>
public class AIAttributeData
{
    public int id;
    public int screen;
    public int steal;
    public int block;
    public int threePoint;
    public int shootFake;
    public int boxout;
    public int defFaceup;
    public int defStance;
    public int defPostSpin;
    public int dodge;
    public int dribble;
    public int threeLineMoving;
    public int mark;
    public int rebound;
    public int middleShoot;
    public int insideShoot;
    public int noMark;
    public int helpTeam;
    public int idle;
    public int insideDunk;
    public int keepArea;
    public int layup;
    public int pickup;
    public int postup;
    public int passRequest;
    public int pass;
    public int hard;
}
