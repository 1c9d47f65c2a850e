/*
 * Wraps a Spine skeleton and its animation state, built either from .atlas/.json files or from
 * skeleton data cached in `GamePlay.Instance._skeletonData`. Depending on the constructor, the
 * state is created at once, in `Initialize`, or only for the "loading" animation. Each frame a
 * caller advances the state with one of the `Update` methods and renders with `Draw`, which
 * suspends the caller's `SpriteBatch` around the Spine renderer. A completion handler reports the
 * end of certain named animations back to `GamePlay` and takes the instance out of
 * `_listOfSpineAnimations`.
 */
using Microsoft.Xna.Framework;
using Shared;
using Spine;
using System.Collections.Generic;

namespace Toy_Blast
{
    class SpineAnimation : StaticThing
    {
        /// <summary>
        /// Null unless a constructor or `Initialize` created it; `Update`, `SetAnimation` and
        /// `Draw` with a position all dereference it.
        /// </summary>
        public AnimationState state;
        public Skeleton skeleton;
        /// <summary>
        /// Logical name compared in `State_Complete` and `Initialize`; it can differ from the key
        /// used to find the skeleton data.
        /// </summary>
        string Animation;
        SkeletonData skeletonData;
        Vector2 _position;


        /// <summary>
        /// Neither load path creates `state` except for "loading", so other names need `Initialize`
        /// before they are updated or drawn.
        /// </summary>
        public SpineAnimation(string animation_name, bool use_skeletondata_list = false)
        {
            Animation = animation_name;
            if (use_skeletondata_list)
            {
                LoadUsingdataList(animation_name);
            }
            else
            {
                LoadSpine(animation_name);
            }
        }
        /// <summary>
        /// Uses cached data and builds the state but sets no track; a caller must start an
        /// animation.
        /// </summary>
        public SpineAnimation(string _animation_data, string animation_name)
        {
            Animation = animation_name;

            skeletonData = GamePlay.Instance._skeletonData[_animation_data];
            skeleton = new Skeleton(skeletonData);
            AnimationStateData animationStateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(animationStateData);
            state.Complete += State_Complete;
        }
        private void State_Complete(TrackEntry trackEntry)
        {
            // "victory" and "ice_create" return early, so they stay in `_listOfSpineAnimations`
            // after notifying `GamePlay`; "Hammer" notifies and is then removed like any other
            // name.
            if (trackEntry.IsComplete)
            {
                if (Animation == "victory")
                {
                    GamePlay.Instance.WinText();
                    return;
                }
                else if (Animation == "ice_create")
                {
                    GamePlay.Instance.IceCreationComplete();
                    return;
                }
                else if(Animation== "Hammer")
                {
                    GamePlay.Instance.Action_After_Effect(0);
                }
                GamePlay.Instance._listOfSpineAnimations.Remove(this);
            }
        }
        /// <summary>
        /// Stores a fixed board position for `UpdateForList` and starts the first animation once
        /// through `Initialize`.
        /// </summary>
        public SpineAnimation(Vector2 pos,string _animation_name_in_list, string animation_name)
        {
            _position = pos;
            Animation = animation_name;
            skeletonData = GamePlay.Instance._skeletonData[_animation_name_in_list];
            Initialize(true);
        }
        void LoadSpine(string animation_name)
        {
            string path = animation_name;
            string folder = "";

            // The file paths are the animation name plus an extension, so "logo" reads
            // "logo.atlas" and "logo.json".
            Atlas atlas = new Atlas(folder + path + ".atlas", new XnaTextureLoader(SplashScreen.Instance.screenManager.GraphicsDevice));

            float _scaling = 1.0f;
            // Scale is applied while reading the JSON, so bone lengths and offsets are scaled at
            // load time; names not listed keep 1.0.
            switch (animation_name)
            {
                case "victory":
                    _scaling = 0.6f;
                    break;
                case "logo":
                    _scaling = 0.75f;
                    break;
                case "loading":
                    _scaling = 0.5f;
                    break;
            }

            SkeletonJson json = new SkeletonJson(atlas);
            json.Scale = _scaling;
            skeletonData = json.ReadSkeletonData(folder + path + ".json");
            skeleton = new Skeleton(skeletonData);
            // Only "loading" gets a state here, and its first animation loops on track 0.
            if(animation_name=="loading")
            {
                AnimationStateData animationStateData = new AnimationStateData(skeleton.Data);
                state = new AnimationState(animationStateData);
                state.Complete += State_Complete1;
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[0], true);
            }
        }
        private void State_Complete1(TrackEntry trackEntry)
        {
           
        }

        /// <summary>
        /// Shares the cached `SkeletonData` and creates a fresh `Skeleton` over it, but no state.
        /// </summary>
        void LoadUsingdataList(string animation_name)
        {
            skeletonData = GamePlay.Instance._skeletonData[animation_name];
            skeleton = new Skeleton(skeletonData);
        }

        /// <summary>
        /// Replaces any existing skeleton and state, and hooks `State_Complete`. "gougou" plays its
        /// named animation once; all others play their first animation once.
        /// </summary>
        public void Initialize(bool use_default_skin = true)
        {
            skeleton = new Skeleton(skeletonData);
            AnimationStateData animationStateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(animationStateData);

            state.Complete += State_Complete;

            if(Animation== "gougou")
            {
                state.SetAnimation(0, "tiaoyue3", false);
            }
            else
            {
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[0], false);
            }
            if(!use_default_skin)
            {
                // A non-default skin uses index 8, so the data must have at least nine skins.
                skeleton.SetSkin(skeletonData.Skins.Items[8]);
            }
        }
        public void SetPosition(Vector2 position)
        {
            skeleton.X = position.X;
            skeleton.Y = position.Y;
            state.Apply(skeleton);
        }

        /// <summary>
        /// Clears all tracks before starting the animation by index, whereas the string overload
        /// only replaces track 0.
        /// </summary>
        public void SetAnimation(int animationNumber,bool isLoop=false)
        {
            state.ClearTracks();
            state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[animationNumber], isLoop);
        }
        public void SetAnimation(string animationName,bool isLoop=false)
        {
            state.SetAnimation(0, animationName, isLoop);
        }
        public void Update(GameTime gameTime)
        {
            // Converts the frame's millisecond component to seconds, for example 16 ms advances
            // 0.016 s.
            state.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
        }

        /// <summary>
        /// The pose is applied before the state advances, so what gets drawn lags one step behind
        /// the clock.
        /// </summary>
        public void UpdateForList(GameTime gameTime)
        {
            skeleton.X = _position.X;
            skeleton.Y = _position.Y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
            state.Update(gameTime.ElapsedGameTime.Milliseconds / 1000f);
        }
        public void UpdateSlow(GameTime gameTime)
        {
            // Dividing by 3333 instead of 1000 runs at about 0.3 speed, so 16 ms advances roughly
            // 0.0048 s.
            state.Update(gameTime.ElapsedGameTime.Milliseconds / 3333f);
        }
        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch,ScreenManager _screen,Vector2 position)
        {
            // The Spine renderer uses its own batch, so the caller's batch must be open on entry;
            // it is ended here and reopened afterwards.
            spriteBatch.End();
            skeleton.X = position.X;
            skeleton.Y = position.Y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();

            _screen.skeletonRenderer.Begin();

            _screen.skeletonRenderer.Draw(skeleton);

            _screen.skeletonRenderer.End();
            
            var viewMatrix = _screen._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            // Reopens the batch with only the camera view matrix, so any other `Begin` settings
            // the caller used are not restored.
            spriteBatch.Begin(transformMatrix: viewMatrix);
        }
        /// <summary>
        /// Applies no state and no world transform, so it relies on a prior `UpdateForList` or
        /// `SetPosition`.
        /// </summary>
        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, ScreenManager _screen)
        {
            spriteBatch.End();

            _screen.skeletonRenderer.Begin();

            _screen.skeletonRenderer.Draw(skeleton);

            _screen.skeletonRenderer.End();

            var viewMatrix = _screen._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(transformMatrix: viewMatrix);
        }
    }
}
