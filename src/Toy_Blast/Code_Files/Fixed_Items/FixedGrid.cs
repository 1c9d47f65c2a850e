/*
 * Supplies shared state and no-op hooks for items fixed to one board cell. That state is the cell,
 * its screen center, an image, a string state kept in Matrix_value and an index taken from a
 * static counter. Derived items override the draw, update, layout and hit hooks, and use
 * DropQueuedWork to clear their entries from GamePlay's work list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using TweenEngine;
using TweenAccesors;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    public abstract class FixedGrid
    {
        /// <summary>
        /// Shared by all items; derived constructors copy it into Object_in_list and then increment
        /// it.
        /// </summary>
        public static int object_index_counter=0;
        TweenTexture2D _image;
        Vector2 _fixed_position;
        int object_in_list;
        int _row;
        int _col;
        string matrix_value;
        protected FixedGrid()
        {
        }

        public Vector2 Fixed_position
        {
            get
            {
                return this._fixed_position;
            }
            set
            {
                this._fixed_position = value;
            }
        }

        public TweenTexture2D Image
        {
            get
            {
                return this._image;
            }
            set
            {
                this._image = value;
            }
        }

        public int Row
        {
            get
            {
                return this._row;
            }
            set
            {
                this._row = value;
            }
        }
        public int Col
        {
            get
            {
                return this._col;
            }
            set
            {
                this._col = value;
            }
        }

        public string Matrix_value
        {
            get
            {
                return this.matrix_value;
            }
            set
            {
                this.matrix_value = value;
            }
        }

        public int Object_in_list
        {
            get
            {
                return this.object_in_list;
            }
            set
            {
                this.object_in_list = value;
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {

        }

        public virtual void DrawUpperLayer(SpriteBatch spriteBatch)
        {

        }

        public virtual void Update(int remove_element)
        {

        }
        public virtual void UpdateConfiguration()
        {

        }
        /// <summary>
        /// Default for items that do not react to hits: reports the hit as not handled.
        /// </summary>
        public virtual bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {

            return false;
        }

        /// <summary>
        /// Drops the board work queued for this item, when it has nothing to do this move.
        /// </summary>
        protected void DropQueuedWork()
        {
            // Removes every entry at this cell, not just the first, and changes nothing when none
            // is queued.
            GamePlay.Instance._listOfMatrixUpdation.RemoveAll(work => work.row == Row && work.col == Col);
        }

        /// <summary>
        /// One scratch value reused by every call; because Rectangle is a struct, each caller
        /// receives its own copy.
        /// </summary>
        private static Rectangle rect = new Rectangle(0, 0, 0, 0);

        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }
        private static Vector2 vect = new Vector2(0f,0f);

        /// <summary>
        /// Calls written Vector2(x, y) without new in derived items reach this helper; it
        /// overwrites the static scratch value and returns a copy of it.
        /// </summary>
        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }

    }

}
