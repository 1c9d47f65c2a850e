/*
 * Plays a named Spine skeletal effect. The constructor builds a skeleton from shared data, starts
 * its first animation and poses it once; UpdatePosition advances time, and Draw places, poses and
 * renders it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Shared;
using Spine;

namespace Penguin_Rescue
{
	class SpineAnimation : StaticThing
	{
		public AnimationState state;
		public Skeleton skeleton;
		Vector2 _realPos;

		public int _defaultIndex;
		string _effect_name;
		int Col;
		int Row;

		public SpineAnimation(Vector2 _pos, string effect, int _row, int _col, bool isLoop = false)
		{
			Row = _row;
			Col = _col;
			skeleton = new Skeleton(Toy_Blast.GamePlay.Instance._skeletonData[effect]);

			AnimationStateData _stateData = new AnimationStateData(skeleton.Data);
			state = new AnimationState(_stateData);
			state.Complete += State_Complete;

			_realPos = _pos;
			_effect_name = effect;
			_defaultIndex = 1;
			// Track 0 plays the first animation in the data, looping only when isLoop is set.
			state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[0], isLoop);

			state.Apply(skeleton);
			// update the world transform with the new bone positions
			skeleton.UpdateWorldTransform();
		}

		void State_Complete(TrackEntry trackEntry)
		{

		}

		public void UpdatePosition(GameTime gameTime)
		{
			// Converts the elapsed milliseconds to seconds, so 16 ms advances 0.016 s.
			state.Update(((float)gameTime.ElapsedGameTime.TotalMilliseconds / 1000f));
		}

		public void Draw(GameTime gameTime, SpriteBatch spriteBatch, ScreenManager _screen, Vector2 _position)
		{
			// Ends the caller's batch so the skeleton renderer can draw, then restarts it with the
			// camera's view matrix; the caller must have begun the batch and still owns it
			// afterwards.
			spriteBatch.End();
            
			skeleton.X = _position.X;
			skeleton.Y = _position.Y;
			state.Apply(skeleton);
			skeleton.UpdateWorldTransform();
			_screen.skeletonRenderer.Begin();
			_screen.skeletonRenderer.Draw(skeleton);
			_screen.skeletonRenderer.End();

			Matrix _matrix = _screen._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
			spriteBatch.Begin(transformMatrix: _matrix);
		}



      
    }
}
