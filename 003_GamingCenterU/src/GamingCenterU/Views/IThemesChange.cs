namespace GamingCenterU.Views
{
    /// <summary>
    /// A window or view that reloads its images and theme when the theme changes.
    /// </summary>
    public interface IThemesChange
    {
        void ChangeThemes();
    }
}
