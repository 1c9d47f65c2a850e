/*
 * Plays the short animation of a teddy dropping from its cell into an open box in the cell below.
 * The constructor starts a tween that moves the teddy down by one cell height and registers a
 * completion callback. Update polls that callback; once it finishes, it sends a Box_Teddy collect
 * if that is a target and removes itself by index from GamePlay.teddy_animations. When the last
 * animation is removed it sets canSetMoveindexMatrix. Draw layers the box back, then the teddy,
 * then the box front, so the teddy appears to go inside.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast;
using Toy_Blast.Code_Files;
using TweenAccesors;
using TweenEngine;

namespace Panda_Farm_Rescue.Toy_Blast_Mode
{
    class Teddy_Animation : StaticThing
    {
        /// <summary>
        /// Holds the teddy's drawn location, which the tween changes over time.
        /// </summary>
        TweenObject position;
        Vector2 box_position;
        OnComplete onComplete;
        int Row;
        int Col;
        public Teddy_Animation(int _row,int _col)
        {
            position = new TweenObject()
            {
                Location = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)
            };
            Col = _col;
            // Row points at the box cell, one below the start, so the collect begins from where
            // the teddy lands.
            Row = _row + 1;
            box_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + (_row+1) * GamePlay.imageHeight + GamePlay.imageHeight / 2);

            onComplete = new OnComplete();
            // Moves relative to the start by one imageHeight over 0.5 seconds. easeInBack pulls
            // back slightly before it drops.
            Tween.to(position, 1, 0.5f).targetRelative(GamePlay.imageHeight).ease(TweenEquations.easeInBack).start(GamePlay.Instance.screenManager.tweenManager).setCallback(onComplete);

        }
        /// <summary>
        /// remove must be this animation's index in teddy_animations, because the list is trimmed
        /// by that index.
        /// </summary>
        public void Update(int remove)
        {
            if (onComplete.is_finished)
            {
                int pos = -1;
                if (GamePlay.Instance.ResourcesToCollect("Box_Teddy", out pos))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(Row, Col, pos,0,false,false));
                }
                GamePlay.Instance.teddy_animations.RemoveAt(remove);
                // Board movement is enabled again only after the last teddy animation has
                // finished.
                if(GamePlay.Instance.teddy_animations.Count == 0)
                {
                    GamePlay.canSetMoveindexMatrix = true;
                }
            }
        }
        public  void Draw(SpriteBatch spriteBatch)
        {
            // Draw order matters: the back of the box, then the teddy, then the box front at the
            // same position, which hides the part of the teddy inside.
            spriteBatch.Draw(LevelPage.Instance._textures[13], box_position, GamePlay._sprites["pack-open-back"]._source, Color.White, GamePlay._sprites["pack-open-back"].angle, GamePlay._sprites["pack-open-back"].center, 0.63f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);
            spriteBatch.Draw(LevelPage.Instance._textures[13],position.Location, GamePlay._sprites["jellyfish_pink"]._source, Color.White, GamePlay._sprites["jellyfish_pink"].angle, GamePlay._sprites["jellyfish_pink"].center, 0.4f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);
            spriteBatch.Draw(LevelPage.Instance._textures[13], box_position, GamePlay._sprites["pack-open-front"]._source, Color.White, GamePlay._sprites["pack-open-front"].angle, GamePlay._sprites["pack-open-front"].center, 0.63f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);
        }
    }
}
