/// <summary>
/// A callback type that takes one SkinData and returns nothing.
/// </summary>
public delegate void HandleShowHeroInfo(SkinData skin);
