/// <summary>
/// Cat grades; CatListIconPanel shows the sprite "level" plus the lowercased name, e.g. "levelss".
/// </summary>
public enum CatQuality
{
    C = 0,
    B = 1,
    A = 2,
    S = 3,
    SS = 4,
}
