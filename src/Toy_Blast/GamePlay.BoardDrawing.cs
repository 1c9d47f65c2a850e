using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Extended.BitmapFonts;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// Drawing of the board's pieces and of the frame around it: header, goals, score bar, border,
    /// the goal screen at level start and the texts shown over the board.
    /// </summary>
    internal sealed partial class GamePlay : GameScreen
    {
        #region Board_Pieces

        /// <summary>
        /// Draws every cell that holds a piece: fixed pieces from the mapping, caged ones with the
        /// cage over them, and movable pieces through DrawGems.
        /// </summary>
        void DrawImage()
        {
            for (int i = rows - 1; i >= 0; i--)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] == "None" || _matrix[i, j] == "Blank")
                        continue;
                    if (CheckForFixed(i, j))
                    {
                        DrawMapped(_matrix[i, j], CellCentre(i, j), scale_for_orientation);
                    }
                    else if (CheckForCage(i, j))
                    {
                        GemsTypeDraw(i, j);
                        _ice_shine.Draw(spriteBatch, 0f, Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2 + 2.5f), 0.55f);
                    }
                    else if (_matrix[i, j][0] == 'M')
                    {
                        DrawGems(i, j);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the movable piece of a cell; a bomb cube shows its timer image and the moves left.
        /// </summary>
        void DrawGems(int row, int col)
        {
            if (_matrix[row, col] == null || !_image_mapping_data.ContainsKey(_matrix[row, col]))
                return;
            DrawPiece(_matrix[row, col], CellCentre(row, col), _bombMovesMatrix[row, col]);
        }

        /// <summary>
        /// Draws the piece held inside a cage or a glass case.
        /// </summary>
        void GemsTypeDraw(int row, int col)
        {
            DrawMapped(_matrix[row, col], CellCentre(row, col), scale_for_orientation);
        }

        /// <summary>
        /// Draws a piece that the no-match shuffle is moving to its new cell.
        /// </summary>
        void GemsTypeDrawForNoMoreMatch(string matrix_value, int row, int col, Vector2 position, int bomb_count)
        {
            DrawPiece(matrix_value, position, bomb_count);
        }

        void DrawPiece(string matrix_value, Vector2 position, int bomb_count)
        {
            if (bomb_count != -1)
            {
                string image_name = "Timer_" + _image_mapping_data[matrix_value].image_name;
                spriteBatch.Draw(_assets[13], position, _sprites[image_name]._source, Color.White, _sprites[image_name].angle, _sprites[image_name].center,
                    _image_mapping_data[matrix_value].scale * scale_for_orientation, SpriteEffects.None, 0f);
                string moves_left = "" + bomb_count;
                int colour = Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString());
                spriteBatch.DrawString(gameFont, moves_left, position - Vector2(0.4f * gameFont.MeasureString(moves_left).X / 2, 0.4f * gameFont.MeasureString(moves_left).Y / 2),
                    _timer_bomb_moves_color_actual[colour - 1], 0, Vector2(0, 0), 0.4f * scale_for_orientation, SpriteEffects.None, 0);
            }
            else
            {
                DrawMapped(matrix_value, position, scale_for_orientation);
            }
        }

        void DrawMapped(string matrix_value, Vector2 position, float scale)
        {
            Mapping_Image data = _image_mapping_data[matrix_value];
            spriteBatch.Draw(_assets[data.texture_index], position, _sprites[data.image_name]._source, Color.White,
                _sprites[data.image_name].angle, _sprites[data.image_name].center, data.scale * scale, SpriteEffects.None, 0f);
        }

        Vector2 CellCentre(int row, int col)
        {
            return new Vector2(leftGap + col * imageWidth + imageWidth / 2, upperGap + row * imageHeight + imageHeight / 2);
        }

        /// <summary>
        /// Draws the border pieces that Border.txt places on the board's cells; the value picks the
        /// corner image.
        /// </summary>
        void DrawSides()
        {
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (!string.IsNullOrEmpty(borderMatrix_above[i, j]))
                    {
                        Texture2D corner = textCorner[Convert.ToInt32(borderMatrix_above[i, j]) % textCorner.Length];
                        spriteBatch.Draw(corner, Rectangle(leftGap + j * imageWidth, upperGap + i * imageHeight, imageWidth, imageHeight), Color.White);
                    }
                }
            }
        }

        #endregion

        #region Header

        /// <summary>
        /// The level number, the moves left, the goals, the score bar with its stars, the pause
        /// button and the five powers of the bottom bar.
        /// </summary>
        void DrawHeader(GameTime gameTime)
        {
            spriteBatch.Draw(_assets[1], Rectangle(0, 0, Device_Width, 130), Color.White);
            spriteBatch.DrawString(level_font, "Level " + levelNumber, Vector2(10, 10), Color.White, 0, Vector2(0, 0), 1f, SpriteEffects.None, 0);
            str_temp = virtualMoves.ToString();
            spriteBatch.DrawString(moves_font, str_temp, Vector2(70 - moves_font.MeasureString(str_temp).Width / 2, 50), Color.White, 0, Vector2(0, 0), 1f, SpriteEffects.None, 0);
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                _list_of_target[i].Draw(spriteBatch);
            }

            bar_length = targetScore > 0 ? Math.Min(1f, (float)levelScore / targetScore) * bar_total_width : 0;
            spriteBatch.Draw(_assets[24], Vector2(bar_start_x, 95), new Rectangle(0, 0, (int)bar_length, _assets[24].Height), Color.White);
            for (int i = 0; i < _star_xy.Length; i++)
            {
                Color star_color = bar_start_x + bar_length >= _intersect_xy[i] ? Color.White : Color.Gray;
                spriteBatch.Draw(_assets[9], Vector2(_star_xy[i].X, _star_xy[i].Y), null, star_color, 0, Vector2(_assets[9].Width / 2, _assets[9].Height / 2), 0.4f, SpriteEffects.None, 0);
            }

            spriteBatch.Draw(_assets[3], PauseButton(), Color.White);
            for (int i = 0; i < 5; i++)
            {
                Texture2D power = _assets[(int)asset.select_Power + i];
                spriteBatch.Draw(power, Vector2(88 + i * 77, 705), null, MainPage._power_count[i] > 0 ? Color.White : Color.Gray, 0,
                    Vector2(power.Width / 2, power.Height / 2), 0.35f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gameFont, MainPage._power_count[i].ToString(), Vector2(100 + i * 77, 715), Color.White, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            }
        }

        Rectangle PauseButton()
        {
            return new Rectangle(430, 680, 50, 50);
        }

        /// <summary>
        /// The level's goals on a panel that slides in at the start of a level; the panel's x
        /// offset and size come from _tweenObject.
        /// </summary>
        void DrawGoalAlertScreen()
        {
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
            float x = _tweenObject.Location.X - 130;
            spriteBatch.Draw(SpriteArray[6], Vector2(Device_Width / 2 + x, Device_Height / 2), null, Color.White, 0,
                Vector2(SpriteArray[6].Width / 2, SpriteArray[6].Height / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "Goals", Vector2(Device_Width / 2 + x - gameFont.MeasureString("Goals").X / 2, Device_Height / 2 - 90), Color.White);
            float start = Device_Width / 2 + x - _list_of_target.Count * 35;
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                Vector2 position = Vector2(start + i * 70, Device_Height / 2 - 40);
                _list_of_target[i].Draw(spriteBatch, position);
                str_temp = _list_of_target[i].Level_display_count.ToString();
                spriteBatch.DrawString(target_font, str_temp, position + Vector2(25 - target_font.MeasureString(str_temp).Width / 2, 60), Color.White, 0, Vector2(0, 0), 1f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// The texts shown over the board: the shuffle notice, the moves bonus and the win text.
        /// </summary>
        void DrawTextDialogue()
        {
            string text = "";
            if (noMoreMatchText)
                text = "No more matches!";
            else if (showMovesBonusText)
                text = "Moves Bonus!";
            else if (show_you_win_text)
                text = "Level Complete!";
            if (text != "")
            {
                spriteBatch.Draw(SpriteArray[(int)PopUpImages.textBack], Rectangle(0, Device_Height / 2 - 50, Device_Width, 100), Color.White * 0.8f);
                spriteBatch.DrawString(gameFont, text, Vector2((Device_Width - gameFont.MeasureString(text).X) / 2, Device_Height / 2 - gameFont.MeasureString(text).Y / 2), Color.White);
            }
        }

        #endregion
    }
}
