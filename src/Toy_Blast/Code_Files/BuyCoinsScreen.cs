/*
 * Shows a dimmed shop overlay with a close button and a column of coin packs, and starts a store
 * purchase when a pack's price button is tapped. Update and Draw both use rows spaced 90 pixels
 * apart, and both index the rows in the same order, so row i in Draw's arrays must be the product
 * at product_ids[i]. A tap on the close button swaps back through screenManager. The last row is
 * only drawn, and only buys, while AdManager.is_enable_ads is true. Every texture is taken by
 * index from LevelPage.Instance._textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Android.Gms.Ads;
using Plugin.CurrentActivity;
using Microsoft.AppCenter.Analytics;
using Shared;
using Plugin.InAppBilling;
using MonoGame.Extended.BitmapFonts;

namespace Toy_Blast.Code_Files
{
    class BuyCoinsScreen:GameScreen
    {
        BitmapFont shop_font;
        /// <summary>
        /// The order matches the rows in Draw, and Update treats the last entry as the ad-removal
        /// item, so it must stay last.
        /// </summary>
        string[] product_ids = {"1000_coins","2500_coins", "5500_coins_remove_ads","12000_coins_remove_ads","25000_coins_remove_ads", "60000_coins_remove_ads","remove_ads" };
        static private BuyCoinsScreen _instance;

        /// <summary>
        /// The instance is created on first access and reused after that.
        /// </summary>
        static public BuyCoinsScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BuyCoinsScreen();
                }
                return _instance;
            }
        }

        public BuyCoinsScreen()
        {
            myGestureType = GestureType.Tap;
        }

        public override void ReInitialize()
        {
           
            base.ReInitialize();
        }
        

        public override void LoadContent()
        {
            // Draw uses shop_font for the price labels, so it has to be loaded before the first
            // Draw.
            shop_font = LoadAsset<BitmapFont>("shop");
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // Reads every gesture queued this frame. Breaking after the close tap leaves any later
            // gestures queued.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // This hit box is the close texture's size at the same point Draw puts it,
                    // (400,23). Both must change together.
                    if(screenManager.checkPoints(new Vector2(400,23), LevelPage.Instance._textures[22].Width,LevelPage.Instance._textures[22].Height))
                    {

                        screenManager.swapScreen();
                        break;
                    }
                    else
                    {
                        for(int i=0; i< product_ids.Length;i++)
                        {

                        // The buttons line up with Draw's price buttons. For example, i = 2 hits
                        // the box starting at (305, 293).
                        if (screenManager.checkPoints(new Vector2(305, 113 + i * 90), LevelPage.Instance._textures[24].Width, LevelPage.Instance._textures[24].Height))
                        {
                                // While ads are off the hidden last row ignores taps, but the loop
                                // still breaks.
                                if (i == product_ids.Length - 1)
                                {
                                    if (AdManager.is_enable_ads)
                                    {
                                       screenManager._ads.PurchaseItemAsync(product_ids[i]);
                                    }
                                }
                                else
                                {
                                    screenManager._ads.PurchaseItemAsync(product_ids[i]);
                                }
                                break;
                        }
                        }
                    }
                   
                }     
            }
            base.Update(gameTime);
        }

        private void ReturnFromStoreCallback(string productId,string receipt,bool iserror)
        {
        }
        public override void Draw(GameTime gameTime)
        {
            // A full-screen dim, then a second 0.7 layer over the top 100 pixels, which darkens
            // the header band further.
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black* 0.7f);
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, 100), Color.Black * 0.7f);
            spriteBatch.Draw(LevelPage.Instance._textures[11], new Vector2((Device_Width - LevelPage.Instance._textures[11].Width) / 2, 30), Color.White);
            spriteBatch.Draw(LevelPage.Instance._textures[22], new Vector2(400, 23), Color.White);
            // These arrays run parallel to product_ids: label, price, then product, all at the
            // same index.
            string[] label_text = { "1000", "2500", "5500", "12000", "25000", "60000","Remove Ads" };
            string[] price = { "0.99", "1.99", "3.99", "7.99", "14.99", "29.99", "1.99" };
            for (int i = 0; i < label_text.Length; i++)
            {
                if (i==label_text.Length-1)
                {
                    if (AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(LevelPage.Instance._textures[25], new Vector2((Device_Width - LevelPage.Instance._textures[25].Width) / 2, 105 + i * 90), Color.White);
                        // Centres the half-scale label in a 100-pixel slot. A measured width of 60
                        // gives 110 + 0.5·40/2 = 120.
                        spriteBatch.DrawString(gameFont, label_text[i], new Vector2(110 + 0.5f * (100 - gameFont.MeasureString(label_text[i]).X) / 2, 130 + i * 90), ColorUpdate(133, 88, 65, 255), 0, new Vector2(0,0),0.5f, SpriteEffects.None, 0);
                        spriteBatch.Draw(LevelPage.Instance._textures[24], new Vector2(305, 113 + i * 90), Color.White);
                            // The "$" and the price share one centring offset based on the price's
                            // width at 0.55 scale. The "$" sits 23 pixels to the left of the price
                            // (292 vs 315).
                            spriteBatch.DrawString(shop_font, "$", new Vector2(292 + (LevelPage.Instance._textures[24].Width - 0.55f * shop_font.MeasureString(price[i]).Width) / 2, 128 + i * 90), Color.White, 0, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(shop_font, price[i], new Vector2(315 + (LevelPage.Instance._textures[24].Width - 0.55f * shop_font.MeasureString(price[i]).Width) / 2, 128 + i * 90), Color.White, 0, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                    }

                }
                else
                {
                spriteBatch.Draw(LevelPage.Instance._textures[23], new Vector2((Device_Width - LevelPage.Instance._textures[23].Width) / 2, 105+i*90), Color.White);
                    // While ads are on, rows 2 to 5 get an extra overlay. These match the
                    // "_remove_ads" coin products.
                    if(i>1 && AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(LevelPage.Instance._textures[26], new Vector2(228, 117 + i * 90), Color.White);
                    }
                spriteBatch.DrawString(gameFont, label_text[i], new Vector2(125 + 0.5f * (100 - gameFont.MeasureString(label_text[i]).X) / 2, 130 + i*90), ColorUpdate(133, 88, 65, 255), 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.Draw(LevelPage.Instance._textures[24], new Vector2(305, 113+ i*90), Color.White);
                    spriteBatch.DrawString(shop_font, "$", new Vector2(292 + (LevelPage.Instance._textures[24].Width - 0.55f * shop_font.MeasureString(price[i]).Width) / 2, 128 + i * 90), Color.White, 0, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(shop_font, price[i], new Vector2(315 + (LevelPage.Instance._textures[24].Width - 0.55f * shop_font.MeasureString(price[i]).Width) / 2, 128 + i * 90), Color.White, 0, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                }
            }
            // The base draw runs after the shop contents, so anything it draws lands on top.
            base.Draw(gameTime);
        }
    }
}
