/*
 * A singleton modal screen shows a panel that slides down from 500 pixels above, then handles taps
 * on two hit areas. ReInitialize resets the offset and starts the tween. Update waits for the
 * offset to reach zero, then stops the tween and enables taps. Draw adds the offset to the panel
 * and close-icon positions. A tap on either area calls swapScreen, then either opens the review or
 * logs a decline event.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Shared.Helpers;
using Toy_Blast;
using TweenAccesors;
using TweenEngine;

namespace Shared
{
    internal class RatePopUp : GameScreen
    {
        /// <summary>
        /// Created on first access and reused on every showing, so ReInitialize must reset all
        /// per-showing state. Initialize must run before ReInitialize, because _tween is created
        /// there.
        /// </summary>
        private static RatePopUp _instance;

        public static RatePopUp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RatePopUp();
                }
                return _instance;
            }
        }

        private TweenObject _tween;

        public override void Initialize()
        {
            _tween=new TweenObject();
            base.Initialize();
        }

        public RatePopUp()
        {
            myGestureType = GestureType.Tap;
        }

        /// <summary>
        /// Stays false until the slide-in ends, so taps made during the animation are ignored.
        /// </summary>
        bool can_touch_detect;

		public override void ReInitialize()
		{
            can_touch_detect = false;
            _tween.Location = Vector2(0, -500);
			_tween.Equation = TweenEquations.easeOutBack;
			screenManager.UpdateTweenTarget(_tween, 1, 1, 0);
			base.ReInitialize();
		}

		public override void Update(GameTime gameTime)
        {
            // Taps are enabled only once the offset equals zero exactly.
            if (can_touch_detect == false && _tween.Location == Vector2(0, 0))
            {
                can_touch_detect = true;
                screenManager.tweenManager.killTarget(_tween);
            }
            // All queued gestures are read every frame, so taps made before input is enabled are
            // dropped rather than kept for later.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap && can_touch_detect)
                {
                    // A 300x90 button centred horizontally. On a 720-wide device it spans x 210 to
                    // 510. The hit boxes leave out the offset, which is already zero by now.
                    if (screenManager.checkPoints(Rectangle((Device_Width - 300) / 2, 515, 300, 90)))
                    {
                        screenManager.swapScreen();
                        FeedbackHelper.Default.Review();
                        break;
                    }
                    // Matches where Draw places texture 22.
                    if (screenManager.checkPoints(Rectangle(410, 325, LevelPage.Instance._textures[22].Width, LevelPage.Instance._textures[22].Height)))
                    {
                        screenManager.swapScreen();
                        Analytics.TrackEvent("User Chooses Not To Rate The Game", null);
                        break;
                    }
                }
            }
            base.Update(gameTime);
        }
		public override void Draw(GameTime gameTime)
		{
            // Dims the whole screen with 80% black behind the panel.
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black*0.8f);
            spriteBatch.Draw(GamePlay.Instance.SpriteArray[20], Vector2((Device_Width- GamePlay.Instance.SpriteArray[20].Width) / 2, (Device_Height- GamePlay.Instance.SpriteArray[20].Height) / 2)+_tween.Location, Color.White);
            spriteBatch.Draw(LevelPage.Instance._textures[22], Vector2(410, 325)+_tween.Location, Color.White);
			base.Draw(gameTime);
		}
	}
}
