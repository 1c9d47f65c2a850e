/*
 * Shows a pop-up that slides in from above over a dimmed screen and offers five moves for 100
 * coins, plus a close button. ReInitialize must run before Update and Draw, because it creates the
 * slide tween that both of them read. Taps are read only once the panel has settled. A purchase
 * sets the move count, deducts the coins, saves them and swaps the screen away.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
	class BuyScreen:GameScreen
	{
		static BuyScreen _instance;
		/// <summary>
		/// Created on first access and reused every time the pop-up is shown again.
		/// </summary>
		public static BuyScreen Instance
		{
			get
			{

				if (_instance == null)
				{

					_instance = new BuyScreen();

				}

				return _instance;
			}
		}

		public BuyScreen()
		{

			myGestureType = GestureType.Tap;

		}

		public override void Initialize()
		{

			switch (ScreenManager.language)
			{
				case ScreenManager.Language.English:
					Text_Scaling = 0.7F;
					break;
				case ScreenManager.Language.NonEnglish:
					Text_Scaling = 0.5f;
					break;
			}

			base.Initialize();
		}

		TweenObject _tween;
		int video_frame;
		
		int delay;
		public override void ReInitialize()
		{
			_tween = new TweenObject();
			_tween.Location = new Vector2(0, -300);
			_tween.Equation = TweenEquations.easeOutBack;

			video_frame = 1;

			delay = 0;
			// Slides the panel from 300 px above centre to rest over one second, overshooting
			// slightly on the way.
			Tween.to(_tween, Vector2Accessor.Y, 1f).target(0).ease(_tween.Equation).start(screenManager.tweenManager);

			base.ReInitialize();

		}

		public override void LoadContent()
		{

			base.LoadContent();

		}

		public override void Update(GameTime gameTime)
		{
            
			// Advances video_frame every third update, cycling from 1 to 16: delay counts 0, 1 and
			// 2, then resets on the third call.
			if(delay<2)
			{
				delay++;
			}
			else
			{
				delay = 0;

				if(video_frame<16)
				{
					video_frame++;
				}
				else
				{
					video_frame = 1;
				}

			}

			while (TouchPanel.IsGestureAvailable)
			{

				gesture = TouchPanel.ReadGesture();

				// Taps count only when the offset is exactly zero, which is where the slide tween
				// ends.
				if (gesture.GestureType == GestureType.Tap && _tween.Location.Y == 0)
				{

					if (screenManager.checkPoints(Rectangle(410, 180, 70, 70)))
					{
						GamePlay.Instance.canGoFurther = true;
						screenManager.swapScreen();
						// Stops reading gestures, so any that remain stay queued after the swap.
						break;
					}
					else if (screenManager.checkPoints(Rectangle(80, 500, 320, 100)))
					{
						// Sets the moves to five rather than adding five, and takes 100 coins from
						// the total.
						GamePlay.moves = 5;
						MainPage.TotalCoins -= 100;

						UpdateDatabaseInfo(5, MainPage.TotalCoins);

						GamePlay.is_user_rewarded = true;
						GamePlay.Instance.canDetectTouch = true;
						screenManager.swapScreen();

					}
					else if (screenManager.checkPoints(Rectangle(80, 620, 320, 100)))
					{
						// Five moves for watching a video: the reward comes back through
						// ScreenManager.Reward_User.
						ScreenManager.free_coins = false;
						screenManager._ads.ShowRewardedVideo();
					}

				}


			}


			base.Update(gameTime);

		}

		void UpdateDatabaseInfo(int power,int updatedValue)
        {

			// Any failure while saving is swallowed, so the in-memory coin total stays changed
			// even if the database write fails.
			try
			{ 

				DBHelper.DatabaseHelperClass _dbHelper = new DBHelper.DatabaseHelperClass();
				_dbHelper.UpdatePowerInfo(power, 2, updatedValue + "", Shared.MainPage.TotalCoins + "");


			}
			catch { 

			}

		}

		public override void Draw(GameTime gameTime)
		{

			spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
			spriteBatch.Draw(GamePlay.Instance._assets[(int)_Image_Index.instructions_0], Vector2(Device_Width / 2, Device_Height / 2) + _tween.Location, null, Color.White, 0, Vector2(GamePlay.Instance._assets[(int)_Image_Index.instructions_0].Width/2, GamePlay.Instance._assets[(int)_Image_Index.instructions_0].Height/2), 2f/3f, SpriteEffects.None, 0);
			spriteBatch.Draw(GamePlay.Instance._assets[7], Rectangle(80, 620 + (int)_tween.Location.Y, 320, 100), Color.White);
			spriteBatch.Draw(GamePlay.Instance._assets[2], Vector2(10, 10), Color.White);
			
			// The total is drawn twice: first a faded brown copy 1 px left and 1 px down as a
			// shadow, then the cream text on top.
			spriteBatch.DrawString(gameFont, MainPage.TotalCoins+"", Vector2(84, 25), Color.Brown*0.5f, 0,Vector2(0,0),0.75f, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, MainPage.TotalCoins+"", Vector2(85, 24), ColorUpdate(255, 247, 214, 255), 0, Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
			base.Draw(gameTime);

		}
	}
}
