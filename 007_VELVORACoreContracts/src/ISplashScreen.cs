/*
 * Declares showing, hiding and setting the text of a splash screen.
 */
namespace VELVORA.Core.Contracts
{
    public interface ISplashScreen
    {
        void SetText(string text);
        void Show();
        void Hide();
    }
}
