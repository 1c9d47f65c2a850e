/*
 * Plays the timed visual phase of merged power-ups and fires their board effects when the
 * animation ends. The constructor chooses a sprite and starts a TweenEngine tween whose completion
 * sets a shared OnComplete flag. The owner polls Update each frame with this object's index in
 * GamePlay._list_Of_Merge_Power and calls Draw to render it. When the flag is set, Update hands
 * off to GamePlay: score text, Merge_Power_Action_Start, an XML animation or a second rocket
 * phase. It then removes the entry from that list. Move_Cross_Blast has no tween and resolves on
 * its first Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Timers;
using static Shared.GameScreen;
using Shared;
using TweenEngine;
using TweenAccesors;

namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// One pending merged-power effect anchored to a board cell.
    /// </summary>
    class Merge_Power_Action : StaticThing
    {
        public int Row;
        public int Col;
        Vector2 Position;
        TweenTexture2D _image;
        TweenTexture2D _rocket;
        string _action;
        /// <summary>
        /// Phase counter for Big_Cross_Blast: 0 means the horizontal rockets are flying, 1 means
        /// the vertical pass has been fired.
        /// </summary>
        int action_count;
        /// <summary>
        /// Shared by every tween this object starts, so the first tween to complete sets the flag
        /// for all of them.
        /// </summary>
        OnComplete _complete;
        /// <summary>
        /// Used only by move_bomb_explode, as a 1-based index into _timer_bomb_moves_color_actual.
        /// </summary>
        int block_index;
        bool checkForCollect;
        /// <summary>
        /// Position is the cell centre. For example, row 3 gives y = upperGap + 3.5 * imageHeight.
        /// </summary>
        public Merge_Power_Action(int _row,int _col,string _action_name,string image_name = "",int _block_index = -1,bool _canCheckForCollect = false)
        {
            Row = _row;
            Col = _col;
            Position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            _action = _action_name;

            checkForCollect = _canCheckForCollect;
            _complete = new OnComplete();
            // Each case sets its own start scale, target and duration. Unknown actions, including
            // Move_Cross_Blast, get a zero-scale image and no tween, so _complete never finishes
            // for them.
            switch(_action_name)
            {
                case "Big_Bomb_Blast":
                    _image = new TweenTexture2D(GamePlay.Instance._assets[13], Position,new Vector2(0.6f,0.6f), 0f, Color.White,"Bomb");
                    // The bomb grows from 0.6 to 2 over 1 second with easeInBack, which first
                    // shrinks slightly and then accelerates.
                    Tween.to(_image, (int)TweenAccessorsMethods.size, 1f).ease(TweenEquations.easeInBack).target(2,2).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);
                    break;
                case "move_bomb_explode":
                    block_index = _block_index;
                    _image = new TweenTexture2D(GamePlay.Instance._assets[13], Position, new Vector2(0.85f * GamePlay.Instance.scale_for_orientation, 0.85f * GamePlay.Instance.scale_for_orientation), 0f, Color.White, image_name);
                    Tween.to(_image, (int)TweenAccessorsMethods.size, 1f).ease(TweenEquations.easeNone).target(2, 2).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);
                    break;
                case "Big_Cross_Blast":
                    {
                        _image = new TweenTexture2D(GamePlay.Instance._assets[8], Position, new Vector2(1, 1), 0, Color.White, "");
                        // The two rockets fly from the cell to just past the right and left screen
                        // edges in 0.5 seconds. Rows row-1, row and row+1 are blasted immediately,
                        // within board bounds.
                        Tween.to(_image, (int)TweenAccessorsMethods.position, 0.5f).ease(TweenEquations.easeNone).target(GamePlay.Instance.screenManager.device_width + 150, Position.Y).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);

                        _rocket = new TweenTexture2D(GamePlay.Instance._assets[8], Position, new Vector2(1, 1), MathHelper.ToRadians(180), Color.White, "");
                        Tween.to(_rocket, (int)TweenAccessorsMethods.position, 0.5f).ease(TweenEquations.easeNone).target(-150, Position.Y).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);

                        if (_row - 1 >= 0)
                            GamePlay.Instance.HorizontalGemRowBlast(_row - 1, _col,false, false,false);
                        // Only the centre row call passes true as the last argument.
                        GamePlay.Instance.HorizontalGemRowBlast(_row, _col,false,false,true);
                        if (_row + 1 < GamePlay.rows)
                            GamePlay.Instance.HorizontalGemRowBlast(_row + 1, _col,false,false,false);

                        AudioManager.PlaySound("Missle1");
                        break;
                    }
                case "Bomb":
                    _image = new TweenTexture2D(GamePlay.Instance._assets[13], Position, new Vector2(0.6f, 0.6f), 0f, Color.White, "Bomb");
                    // A smaller merge: the bomb grows from 0.6 to 1 in half a second.
                    Tween.to(_image, (int)TweenAccessorsMethods.size, 0.5f).ease(TweenEquations.easeInBack).target(1f, 1f).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);
                    break;
                default:
                    _image = new TweenTexture2D(GamePlay.Instance._assets[8], Position, new Vector2(0, 0), 0, Color.White, "Bomb");
                    break;
                    
            }
           
        }
        /// <summary>
        /// remove must be this object's current index in GamePlay._list_Of_Merge_Power, since every
        /// finishing branch removes that index.
        /// </summary>
        public void Update(int remove)
        {
            // Resolves at once without waiting for a tween. is_cross_rocket stays true only while
            // both line blasts run.
            if (_action == "Move_Cross_Blast")
            {
                AudioManager.PlaySound("Missle");
                GamePlay.Instance.Initialize_Achievement(24);
                GamePlay.is_cross_rocket = true;
                GamePlay.Instance.VerticalGemColumnBlast(Row, Col, false, true, true);
                GamePlay.Instance.HorizontalGemRowBlast(Row, Col, false, true, true);

               
                GamePlay.is_cross_rocket = false;
                // After this removal the code still reaches the _complete check. That check
                // returns without further action, because this action started no tween.
                GamePlay.Instance._list_Of_Merge_Power.RemoveAt(remove);
            }

            if (_complete.is_finished)
            {
                // After the grow animation finishes: achievement 24, 750 points at the cell, and
                // then the bomb's board effect through Merge_Power_Action_Start.
                if("Big_Bomb_Blast" == _action)
                {
                    GamePlay.Instance.Initialize_Achievement(24);
                    GamePlay.Instance.listOfMovingScore.Add(new ShowPoints(new Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2), 750));// to show score text

                    GamePlay.Instance.screenManager.tweenManager.killTarget(_image);
                    GamePlay.Instance.Merge_Power_Action_Start(_action, Row, Col);
                    GamePlay.Instance._list_Of_Merge_Power.RemoveAt(remove);

                    return;
                }
                if("Bomb" == _action)
                {   
                    GamePlay.Instance.listOfMovingScore.Add(new ShowPoints(new Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2), 270));// to show score text
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_image);
                    // Passes checkForCollect through, so only Bomb actions carry the collect flag
                    // on to the board effect.
                    GamePlay.Instance.Merge_Power_Action_Start(_action, Row, Col,"",checkForCollect);
                    GamePlay.Instance._list_Of_Merge_Power.RemoveAt(remove);
                    return;
                }
                if ("move_bomb_explode" == _action)
                {
                    // Hands the finished grow-out to an XML animation at the same cell.
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(Row, Col, "move_big_bomb",true,false));
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_image);
                    GamePlay.Instance._list_Of_Merge_Power.RemoveAt(remove);
                    return;
                }
                if ("Big_Cross_Blast" == _action)
                {
                    // Second rocket phase: _complete is reset and both rockets are re-aimed
                    // vertically from the cell, to above the top edge and below device_height +
                    // 150. Columns col-1, col and col+1 are then blasted.
                    if (action_count == 0)
                    {
                        GamePlay.Instance.Initialize_Achievement(25);
                        _complete.is_finished = false;
                        AudioManager.PlaySound("Missle2");
                        GamePlay.Instance.screenManager.tweenManager.killTarget(_image);
                        _image.setPosition(Position);
                        _image.setRotation(MathHelper.ToRadians(-90));
                        Tween.to(_image, (int)TweenAccessorsMethods.position, 0.5f).ease(TweenEquations.easeNone).target(Position.X, -100).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);

                        GamePlay.Instance.screenManager.tweenManager.killTarget(_rocket);
                        _rocket.setPosition(Position);
                        _rocket.setRotation(MathHelper.ToRadians(90));
                        Tween.to(_rocket, (int)TweenAccessorsMethods.position, 0.5f).ease(TweenEquations.easeNone).target(Position.X, GamePlay.Instance.screenManager.device_height + 150).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);

                        if (Col - 1 >= 0)
                            GamePlay.Instance.VerticalGemColumnBlast(Row, Col - 1);
                        GamePlay.Instance.VerticalGemColumnBlast(Row, Col,false,false,true);
                        if (Col + 1 < GamePlay.cols)
                            GamePlay.Instance.VerticalGemColumnBlast(Row, Col + 1);
                        action_count++;
                    }
                    else if (GamePlay.Instance.line_Bullets.Count == 0)
                    {
                        GamePlay.Instance._list_Of_Merge_Power.RemoveAt(remove);
                        return;
                    }
                    else
                        return;
                }
            }
            else
            {
                return;
            }
           
           
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            
           // Both rockets use asset 8 with its centre as origin, so rotation turns them about
           // their midpoint.
           if(_action == "Big_Cross_Blast") // special case of Big_Cross_Blast
            {
                spriteBatch.Draw(_image._image,_image.getPosition(), null, _image.getColor(), _image.getRotation(),new Vector2(GamePlay.Instance._assets[8].Width/2, GamePlay.Instance._assets[8].Height/2), _image.getScale(),SpriteEffects.None,0);
                spriteBatch.Draw(_rocket._image,_rocket.getPosition(), null, _rocket.getColor(), _rocket.getRotation(), new Vector2(GamePlay.Instance._assets[8].Width / 2, GamePlay.Instance._assets[8].Height / 2), _rocket.getScale(), SpriteEffects.None, 0);

            }
            else if (_action == "move_bomb_explode")
            {
                _image.Draw(spriteBatch);

                // The image's on-screen width and height are used to place the "0" label inside
                // the bomb, with fixed offsets scaled by the image scale.
                float _width = _image.getSource().Width * _image.getScaleX();
                float _height = _image.getSource().Height * _image.getScaleY();
                // Text color comes from _timer_bomb_moves_color_actual[block_index - 1], so
                // block_index must be at least 1 for this action.
                spriteBatch.DrawString(gameFont,"0", new Vector2(_image.getPosition().X - _width/2 + (_width - 0.5f * _image.getScaleX() * gameFont.MeasureString("0").X)/2 - 4 * _image.getScaleX(), _image.getPosition().Y - _height/2 + (_height - 0.5f * _image.getScaleY() * gameFont.MeasureString("0").Y) / 2 + 10 * _image.getScaleY()), GamePlay.Instance._timer_bomb_moves_color_actual[block_index - 1], 0, new Vector2(0, 0), 0.75f * _image.getScale(), SpriteEffects.None, 0);
            }
            else
            {
                _image.Draw(spriteBatch);
            }
                
           
        }
    }
    /// <summary>
    /// Tween callback that records completion in a flag that Merge_Power_Action.Update polls.
    /// </summary>
    public class OnComplete : TweenCallback
    {
        public bool is_finished = false;
        public override void onEvent(int type, IBaseTween source)
        {
            // Other event types are ignored; once set, the flag stays true until the caller resets
            // it, as the Big_Cross_Blast second phase does.
            if (type == COMPLETE)
                is_finished = true;
        }
    }
}
