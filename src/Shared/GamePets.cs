/*
 * Wraps a Spine skeleton and its animation state for a named character, choosing starting loops
 * and reacting to finished animations by name. The constructor marks four helper characters as
 * toys with a set of one-shot reactions, then LoadSpine builds the skeleton from GamePlay's
 * skeleton data and attaches a completion handler. For toys, idle completions are counted until a
 * random threshold is reached, then a random reaction plays on track 1 and idle resumes when it
 * ends; UpdateForPets rerolls the threshold. Update advances the state by elapsed time, and Draw
 * poses the skeleton and renders it while the sprite batch is paused.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Spine;
using Toy_Blast;

namespace Shared
{
    class GamePets:StaticThing
    {
        Skeleton skeleton;
        AnimationState state;
        string Toy_Name,current_animation;
        bool isChangeAnimation;
       public bool is_change_loop_count;
        string target_name;
        float target_scale;
        /// <summary>
        /// One-shot reactions picked at random for toys; the monkey and penguin list names its
        /// third entry differently from the cat and rabbit list.
        /// </summary>
        string[] _animation;
        /// <summary>
        /// Idle completions counted since the last reaction, compared against random_loop_count.
        /// </summary>
        int loop_count;
        /// <summary>
        /// Starts at 0, so a toy's first idle completion already triggers a reaction; after that
        /// UpdateForPets sets it within 2..9.
        /// </summary>
        int random_loop_count;
        bool isToy;
        public GamePets(string _toy_name,float scale=1)
        {
            Toy_Name = _toy_name;
            isToy = false;
            if (Toy_Name == "helperPersonageMonkey" || Toy_Name=="helperPersonagePenguin")
            {
                isToy = true;
                _animation=new string[3]{"happy","help","happy_bubble"};
                // For example, helperPersonageCat yields Cat.
                target_name=Toy_Name.Replace("helperPersonage", "");
                target_scale = 0.7f;

            }
            else if (Toy_Name == "helperPersonageCat" || Toy_Name == "helperPersonageRabbit")
            {
                isToy = true;
                _animation = new string[3] { "happy", "help", "happy_bubbles" };
                target_name = Toy_Name.Replace("helperPersonage", "");
                target_scale = 0.7f;
            }
                LoadSpine(scale);
        }
        public string Current_animation_name()
        {
            return current_animation;
        }

        public string TargetName()
        {
            return target_name;
                }
        public string ToyName()
        {
            return Toy_Name;
        
}
        public float TargetScale()
        {
            return target_scale;
        }
        void LoadSpine(float scale)
        {
            // The scale is written into the root bone of the skeleton data entry in GamePlay
            // before the Skeleton is built from it.
            GamePlay.Instance._skeletonData[Toy_Name].Bones.Items[0].ScaleX = scale;
            GamePlay.Instance._skeletonData[Toy_Name].Bones.Items[0].ScaleY = scale;
            skeleton = new Skeleton(GamePlay.Instance._skeletonData[Toy_Name]);
            AnimationStateData _animationStateData = new AnimationStateData(skeleton.Data);
            state = new AnimationState(_animationStateData);
            // winAnim and ui_tuto_hand get a handler that does nothing, so completion does not
            // switch their animation.
            if (Toy_Name == "winAnim" || Toy_Name=="ui_tuto_hand")
                state.Complete += State_Complete1;
            else if (Toy_Name == "jiaose1")
            {
                // jiaose1 is mirrored horizontally.
                skeleton.FlipX = true;
                state.Complete += State_Complete;
            }
            else
               state.Complete += State_Complete;

        }

        private void State_Complete1(TrackEntry trackEntry)
        {
        }

        private void State_Complete(TrackEntry trackEntry)
        {

            if (Toy_Name == "jiaose1")
            {
                // After a one-shot on track 1 ends, it returns to looping animation index 2, the
                // same loop that Initialize starts.
                if (trackEntry.trackIndex == 1)
                {
                    current_animation = "uizhuangtai_1";
                    state.ClearTracks();
                    state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[2], true);
                }
            }
            else if (isToy)
            {
                if (trackEntry.IsComplete)
                {
                    if (trackEntry.trackIndex == 0)
                    {
                        // With random_loop_count 3, the first three idle completions raise
                        // loop_count to 3 and the fourth starts a reaction, so a reaction follows
                        // four idle loops.
                        if (loop_count == random_loop_count)
                        {
                            loop_count = 0;
                            // Tells UpdateForPets to draw a new threshold before counting starts
                            // again.
                            this.is_change_loop_count = true;
                            state.ClearTracks();

                            // Tracks are cleared first so only the reaction plays; the upper bound
                            // of Next is exclusive, so every entry of the array can be chosen.
                            state.SetAnimation(1, _animation[MainPage.ran.Next(0, _animation.Length)], false);
                        }
                        else
                        {
                            loop_count++;

                        }


                    }
                    else if (trackEntry.trackIndex == 1)
                    {
                        state.ClearTracks();

                        // When the reaction on track 1 ends, idle loops again on track 0 and
                        // counting resumes.
                        state.SetAnimation(0, "idle", true);

                
                    }

                }
            }

        }
        public void Initialize()
        {
            // Picks the starting loop by skeleton animation index for each named character; all
            // other characters use the first animation.
            if (Toy_Name == "tuto_bear")
            {
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[4], true);
            }
            else if (Toy_Name == "jiaose1")
            {
                current_animation = "uizhuangtai_1";
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[2], true);
            }
            else if(Toy_Name=="dog")
            {
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[1], true);
            }else
            {
                state.ClearTracks();
                state.SetAnimation(0, state.Data.SkeletonData.Animations.Items[0], true);
            }
        }
        public void SetAnimation(int animation_index)
        {
            // isChangeAnimation is set only here and is never cleared in this class, so only the
            // first call on an instance changes the animation.
            if (!isChangeAnimation)
            {
                // The dog plays its index-2 animation whatever animation_index is.
                if (Toy_Name == "dog")
                {
                    isChangeAnimation = true;
                    state.ClearTracks();
                    state.SetAnimation(1, state.Data.SkeletonData.Animations.Items[2], false);
                }
                else
                {
                    isChangeAnimation = true;
                    state.ClearTracks();
                    state.SetAnimation(1, state.Data.SkeletonData.Animations.Items[animation_index], false);
                }
            }
        }
        /// <summary>
        /// Unlike the one-argument overload, this has no guard and plays the animation once on the
        /// given track.
        /// </summary>
        public void SetAnimation(int animation_index,int trackIndex)
        {
                state.ClearTracks();
                state.SetAnimation(trackIndex, state.Data.SkeletonData.Animations.Items[animation_index], false);
        }
        /// <summary>
        /// Defaults to looping on track 3, and records the name so Current_animation_name reports
        /// it.
        /// </summary>
        public void SetAnimation(string animation_name,int trackIndex=3,bool isLoop=true)
        {
            current_animation = animation_name;
            state.ClearTracks();
            state.SetAnimation(trackIndex, animation_name, isLoop);
        }
        public void Update(float dt)
        {
            
            // dt is treated as milliseconds and converted to the seconds Spine expects.
            state.Update(dt / 1000f);
        }
        
        public void Draw(SpriteBatch spriteBatch,float x,float y)
        {
            // The caller's sprite batch must already be begun: it is ended so the skeleton
            // renderer can draw, then restarted deferred with alpha blending and the camera view
            // matrix, which replaces whatever settings the caller used.
            skeleton.X = x;
            skeleton.Y = y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
            spriteBatch.End();
            GamePlay.Instance.screenManager.skeletonRenderer.Begin();
            GamePlay.Instance.screenManager.skeletonRenderer.Draw(skeleton);
            GamePlay.Instance.screenManager.skeletonRenderer.End();
            Matrix viewTransform = GamePlay.Instance.screenManager._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend,
                        null, null, null, null, viewTransform);
        }
        /// <summary>
        /// Same as the x, y overload, but takes the position as a vector.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 pos)
        {
            skeleton.X = pos.X;
            skeleton.Y = pos.Y;
            state.Apply(skeleton);
            skeleton.UpdateWorldTransform();
            spriteBatch.End();
            GamePlay.Instance.screenManager.skeletonRenderer.Begin();
            GamePlay.Instance.screenManager.skeletonRenderer.Draw(skeleton);
            GamePlay.Instance.screenManager.skeletonRenderer.End();
            Matrix viewTransform = GamePlay.Instance.screenManager._camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend,
                        null, null, null, null, viewTransform);
        }
        public void UpdateForPets()
        {
            // A new threshold of 2..9 idle loops is drawn only after a reaction has started.
            if (is_change_loop_count)
            {
                loop_count = 0;
                random_loop_count = MainPage.ran.Next(2, 10);
                is_change_loop_count = false;
            }
        }
    }
}
