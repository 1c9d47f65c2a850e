// Stand-in for Microsoft.Xna.Framework.AndroidGameActivity, MonoGame's Android activity base
// class (not part of DesktopGL). It is a plain Android.App.Activity here: the game is run by
// the activity's own OnCreate calling Game.Run, which on DesktopGL opens a desktop window.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}
