using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// The points of a blast: they are added to the level's score at once, and the number rises
    /// from where the blast happened and fades.
    /// </summary>
    class ShowPoints : StaticThing
    {
        Vector2 position;
        string text;
        Color color = Color.White;
        int life = 30;

        public ShowPoints(Vector2 _position, int points, string matrix_value = "")
        {
            position = _position;
            text = points.ToString();
            GamePlay.levelScore += points;
            if (matrix_value != null && matrix_value.StartsWith("Move_Block") && char.IsDigit(matrix_value[matrix_value.Length - 1]))
                color = GamePlay.Instance._timer_bomb_moves_color_actual[matrix_value[matrix_value.Length - 1] - '1'];
        }

        public void Update()
        {
            position.Y -= 1.5f;
            if (--life <= 0)
                GamePlay.Instance.listOfMovingScore.Remove(this);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 size = GameScreen.gameFont.MeasureString(text) * 0.6f;
            spriteBatch.DrawString(GameScreen.gameFont, text, position - size / 2, color * (life / 30f), 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
        }
    }
}
