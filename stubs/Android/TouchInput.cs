// Stand-in for the touches that Android hands to the game. On Android the game's view, once it is
// the activity's content view, passes each finger's down, move and up to MonoGame's TouchPanel,
// whose gesture recognizer makes the taps that the screens read. DesktopGL feeds TouchPanel with
// nothing, so here the left mouse button is the finger: each frame, before the screens update, a
// press inside the window, a move while it is held and its release become touch id 1 at the mouse
// position in window pixels. They go to TouchPanel's internal AddEvent, reached by reflection, as
// no public member takes a touch (MonoGame is pinned at 3.8.6 in Program.csproj).
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Android.Views
{
    internal sealed class TouchInput : GameComponent
    {
        private static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        private bool down;
        private Point position;

        private TouchInput(Game game) : base(game)
        {
            UpdateOrder = int.MinValue;
        }

        /// <summary>
        /// Hands the mouse to the game being started, as its view would hand the touches.
        /// </summary>
        internal static void Attach()
        {
            var game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (game != null)
                game.Components.Add(new TouchInput(game));
        }

        /// <summary>
        /// One event of touch id 1, at a point in window pixels.
        /// </summary>
        internal static void Touch(TouchLocationState state, Vector2 windowPosition)
        {
            addEvent.Invoke(null, new object[] { 1, state, windowPosition, true });
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool pressed = mouse.LeftButton == ButtonState.Pressed;
            if (pressed && !down)
            {
                if (!new Rectangle(Point.Zero, Game.Window.ClientBounds.Size).Contains(mouse.Position))
                    return;
                Touch(TouchLocationState.Pressed, mouse.Position.ToVector2());
            }
            else if (pressed && mouse.Position != position)
                Touch(TouchLocationState.Moved, mouse.Position.ToVector2());
            else if (!pressed && down)
                Touch(TouchLocationState.Released, mouse.Position.ToVector2());
            down = pressed;
            position = mouse.Position;
        }
    }
}
