/// <summary>
/// Plays the sounds and the background music.
/// </summary>
public class SoundManager
{
    private static SoundManager _instance = new SoundManager();
    public static bool openBackgroundMusic = true;
    public static bool openGameSound = true;

    public static SoundManager GetInstance()
    {
        return _instance;
    }

    public void PlaySound(string name)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void SetBackgroundMusic(string name, float volume = 1f)
    {
        throw new System.NotImplementedException("issue C");
    }

    public void SetPlayBackgroundMusic(bool b)
    {
        throw new System.NotImplementedException("issue C");
    }
}
