namespace Shared
{
    public enum massageState
    {
        mainPage,
        otherPage

    }

    /// <summary>
    /// Tween codes of the shared screens; the values are those of SpriteAccessor and Vector2Accessor.
    /// </summary>
    public enum TweenTypes { Position = 1, Scale = 3 }

    public static class TweenAccessors
    {
        public enum Texture2D { POSITION = 1, SCALE = 3 }
    }
}

namespace Toy_Blast
{
    public enum Work {BubbleWasher,NutCreate,RocketToy,EggCreate}

    /// <summary>
    /// Indices into GamePlay._assets.
    /// </summary>
    public enum asset { Bubble_For_Shoot = 14, box_bkg = 22, Glow = 25, select_Power = 26 }
    public enum PowerUpImages { RainbowHammer = 26 }
    public enum _Image_Index { other_images = 5, instructions_0 = 10 }

    /// <summary>
    /// Indices into GamePlay.SpriteArray and LevelPage._textures.
    /// </summary>
    public enum PopUpImages { eye = 10, textBack = 11 }
    public enum PageAsset { Game_Object = 13 }
    public enum Itemtype { Hat, Crystal, Fly, Teddy }

    /// <summary>
    /// Tween codes for TweenTexture2D (SpriteAccessor) and TweenObject (Vector2Accessor).
    /// </summary>
    public enum GameTweenTypes { TWEEN_OBJECT_POSITION = 2, TWEEN_IMAGE_TARGET = 1, TWEEN_IMAGE_ROTATE = 4 }
    public enum TweenAccessorsMethods { position = 1, size = 3 }
    public enum TweenPos { Location = 2 }
    public static class ImageTween { public const int Pos_XY = 1, ScaleXY = 3; }
    public static class AllTween { public const int Pos_XY = 2, ScaleXY = 0; }
}
