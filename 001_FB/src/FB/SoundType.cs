namespace FB
{
  public enum SoundType
  {
    /// <summary>
    /// Zero is None, so a default-initialized SoundType names no cue.
    /// </summary>
    None = 0,
    TwoPoint_Home = 1, // "2점슛_골대있음"
    TwoPoint_Self = 2, // "2점슛_골대멀리"
    TwoPoint_Away = 3, // "2점슛_골대멀리"
    ThreePoint_Home = 4, // "3점슛_골대있음"
    ThreePoint_Self = 5, // "3점슛_골대멀리"
    ThreePoint_Away = 6, // "3점슛_골대멀리"
    Passme = 7, // "패스해줘"
    Boxout  = 8, // "몸싸움해요"
    Screen = 9, //"스크린해요"
    Groaning = 10,//신음소리

    Niceassist = 11, // "어시2점"
    goodjob = 12, // "컵파2점"
    Sorry = 13, // "미안"
    yell = 14 // "히얍"
  }
}
