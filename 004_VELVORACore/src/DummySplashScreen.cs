/*
 * An ISplashScreen whose Show, Hide and SetText methods all do nothing.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.Core
{
    public class DummySplashScreen : ISplashScreen
    {
        public void Hide()
        {
        }

        public void SetText(string text)
        {
        }

        public void Show()
        {
        }
    }
}
