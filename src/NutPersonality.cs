/// <summary>
/// Nut personalities numbered 0 to 7, with RANDOM and ALL last.
/// </summary>
public enum NutPersonality
{
    FEVER = 0,
    BEAUTIFUL = 1,
    CLEVER = 2,
    CUTE = 3,
    HANDSOME = 4,
    MEEK = 5,
    RANDOM = 6,
    ALL = 7,
}
