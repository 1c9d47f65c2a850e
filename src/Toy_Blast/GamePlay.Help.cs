using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// The tutorial overlay of a level: DrawHelpPortrait draws the overlay chosen by
    /// helpTextNumber with these helpers, each of which highlights a piece or cell of the board.
    /// A tap closes it and play starts.
    /// </summary>
    internal sealed partial class GamePlay : GameScreen
    {
        void DrawHelp()
        {
            DrawHelpPortrait();
        }

        void UpdateHelpVariables()
        {
            x_shift = 0;
            y_shift = 0;
            _hand_spine.SetAnimation("idle", 0, true);
        }

        void CloseHelp()
        {
            _DrawHelp = false;
            isDrawHelp = false;
            canMove = false;
            canDetectTouch = true;
        }

        /// <summary>
        /// Draws every cell that holds the value.
        /// </summary>
        void Draw_Help_element(string matrix_value)
        {
            int row, col;
            Draw_Help_element(matrix_value, out row, out col);
        }

        /// <summary>
        /// Draws every cell that holds the value and gives the first one, or -1 when none does.
        /// </summary>
        void Draw_Help_element(string matrix_value, out int row, out int col)
        {
            row = -1;
            col = -1;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] == matrix_value)
                    {
                        DrawHelpCell(i, j);
                        if (row == -1)
                        {
                            row = i;
                            col = j;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws every cell whose value contains the text.
        /// </summary>
        void Draw_Help_Contains_String(string part)
        {
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    if (_matrix[i, j].Contains(part))
                        DrawHelpCell(i, j);
        }

        /// <summary>
        /// Draws the fixed items of that kind over the overlay.
        /// </summary>
        void Draw_Help_Fixed_Items(string matrix_value)
        {
            for (int i = 0; i < _list_of_fixed_items.Count; i++)
            {
                if (_list_of_fixed_items[i].Matrix_value == matrix_value)
                {
                    _list_of_fixed_items[i].Draw(spriteBatch);
                    _list_of_fixed_items[i].DrawUpperLayer(spriteBatch);
                }
            }
        }

        void DrawHelpCell(int row, int col)
        {
            if (_matrix[row, col][0] == 'M')
                DrawGems(row, col);
            else if (_image_mapping_data.ContainsKey(_matrix[row, col]))
                DrawMapped(_matrix[row, col], CellCentre(row, col), scale_for_orientation);
        }

        /// <summary>
        /// The light that picks out the cell, at the size set in eyeScale.
        /// </summary>
        void DrawEye(int row, int col)
        {
            eyePostion = CellCentre(row, col);
            Texture2D eye = SpriteArray[(int)PopUpImages.eye];
            spriteBatch.Draw(eye, eyePostion, null, Color.White, 0, Vector2(eye.Width / 2, eye.Height / 2), eyeScale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The pointing hand over the cell.
        /// </summary>
        void DrawHand(int row, int col)
        {
            Vector2 centre = CellCentre(row, col);
            _hand_spine.Draw(spriteBatch, centre.X, centre.Y);
        }
    }
}
