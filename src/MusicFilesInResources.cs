/// <summary>
/// Resource names of music tracks; the title screen plays TitleScreenMusic.
/// </summary>
public static class MusicFilesInResources {
    public const string TitleScreenMusic = "title_screen";
}
