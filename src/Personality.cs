/// <summary>
/// Personalities from NONE at 0; values 1 to 6 match NutPersonality's.
/// </summary>
public enum Personality
{
    NONE = 0,
    BEAUTIFUL = 1,
    CLEVER = 2,
    CUTE = 3,
    HANDSOME = 4,
    MEEK = 5,
    RANDOM = 6,
}
