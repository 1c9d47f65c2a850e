/*
 * Models a 2x2 board obstacle that is either a cake plate with eight stacked layers or a coloured
 * board holding a triangle of ten bowling pins. The constructor records the four covered cells and
 * lays out the piece positions, and Draw paints the board and the remaining pieces, each with its
 * own shake offset. When a nearby clear hits one of the four cells, CheckForAdjacent strips one
 * piece, sends it to a goal counter if the level asks for one, and shakes the board. Removing the
 * last piece blanks all four cells and reports true. UpdateConfiguration repacks the pins that are
 * left into the triangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
	class Bowling_Board:StaticThing
	{
		/// <summary>
		/// Centre of the 2x2 footprint, which is the corner the four cells share. It is the board's
		/// draw point and the burst point when the board is cleared.
		/// </summary>
		Vector2 position;

		/// <summary>
		/// An empty string selects cake mode. Otherwise it holds a 1-based number as text that
		/// picks the board colour and the pin sprite, and a blast must match it to knock pins.
		/// </summary>
		string _pin_color;
		string image_pin;
		string _board_image;

		/// <summary>
		/// The four covered cells as (row, col) pairs in X and Y, top-left first. CheckForAdjacent
		/// matches hits against them, and AddPinsAfterRotate anchors on the first.
		/// </summary>
		Point[] _listOfPoint = new Point[4];
		/// <summary>
		/// Pin or layer positions. Pieces are always taken from the end, so the count doubles as
		/// the number still standing.
		/// </summary>
		List<Vector2> _listOfPins = new List<Vector2>();

		int cake_layer_count;
		float board_scale;
		TweenObject _tween = new TweenObject();
		TweenObject _tween_pin = new TweenObject();

		public Bowling_Board(int _row,int _col,string _color="")
		{
			_pin_color = _color;

			_listOfPoint[0] = new Point(_row, _col);
			_listOfPoint[1] = new Point(_row, _col + 1);
			_listOfPoint[2] = new Point(_row + 1, _col);
			_listOfPoint[3] = new Point(_row + 1, _col + 1);

			// Cake mode uses eight layers at half scale on plate image 0. Draw picks layer images
			// 1 to 8 by list index.
			if (_color == "") 
			{
				position = new Vector2(GamePlay.leftGap + (_col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (_row + 1) * GamePlay.imageHeight);
				
				cake_layer_count = 0;

				_board_image = "brownie_plate_" + cake_layer_count;

				Add_Cake(_row, _col);

				board_scale = 0.5f;
			}
			else
			{
				board_scale = 0.67f;

				// The colour text is 1-based, so "1" picks entry 0 of _blocks_color for the board
				// image.
				_board_image = "Board_" + GamePlay.Instance._blocks_color[Convert.ToInt32(_color) - 1];

				AddPins(_row, _col);

				image_pin = GamePlay.Instance._image_mapping_data["Bowling_Pin" + _color].image_name;
			}


		}


		/// <summary>
		/// Places the eight layers at fixed pixel offsets from the top-left corner of the
		/// footprint. This local position shadows the field and leaves the board centre untouched.
		/// The last layer added is the first one removed.
		/// </summary>
		void Add_Cake(int _row,int _col)
		{

		  
			Vector2 position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth, GamePlay.upperGap + _row * GamePlay.imageHeight);
		    
			_listOfPins.Add(position + new Vector2(18.5f,50));
			_listOfPins.Add(position + new Vector2(42.5f,67.5f));
			_listOfPins.Add(position + new Vector2(70,51.5f));
			_listOfPins.Add(position + new Vector2(62,21));
			_listOfPins.Add(position + new Vector2(31.5f,22.5f));
			_listOfPins.Add(position + new Vector2(62.5f,40));
			_listOfPins.Add(position + new Vector2(26,35));
			_listOfPins.Add(position + new Vector2(41.5f,53));
		}

		/// <summary>
		/// Builds a ten-pin triangle with rows of 4, 3, 2 and 1 pins, spaced 20 px apart. Each row
		/// starts 10 px further right and 5 px lower than the row before, so each pin sits between
		/// two pins of the row above. For example, row 1 starts half a cell minus 6 from the
		/// footprint's left edge, and row 4's single pin sits half a cell plus 24 from it.
		/// </summary>
		void AddPins(int row,int col)
		{
			_listOfPins.Clear();
			
			position = new Vector2(GamePlay.leftGap + (col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (row + 1) * GamePlay.imageHeight);

            //row 1
            float _xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 - 6;
			float _yPos = GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight - 3;
			for (int i = 0; i < 4; i++)
            {
				_listOfPins.Add(new Vector2(_xPos, _yPos));
				_xPos += 20;
			}

            //row2
			_xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 +4;
			_yPos += 5;
			for (int i = 0; i < 3; i++)
			{
				_listOfPins.Add(new Vector2(_xPos, _yPos));
				_xPos += 20;
			}
			//row 3
			_xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 + 14;
			_yPos += 5;
			for (int i = 0; i < 2; i++)
			{
				_listOfPins.Add(new Vector2(_xPos, _yPos));
				_xPos += 20;
			}

			//row 4
			_xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 + 24;
			_yPos += 5;
			for (int i = 0; i < 1; i++)
			{
				_listOfPins.Add(new Vector2(_xPos, _yPos));
				_xPos += 20;
			}

		}

		/// <summary>
		/// Re-lays the same triangle slots but stops as soon as the old pin count is reached, so
		/// the survivors fill the slots in order. With 6 pins left, row 1 gets 4, row 2 gets 2, and
		/// the method returns. With no pins left it returns at once and the list stays empty.
		/// </summary>
		void AddPinsAfterRotate(int row,int col)
		{
			int pins_left = _listOfPins.Count;

			_listOfPins.Clear();

			position = new Vector2(GamePlay.leftGap + (col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (row + 1) * GamePlay.imageHeight);

			//row 1
			float _xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 - 6;
			float _yPos = GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight - 3;
			for (int i = 0; i < 4; i++)
			{
				if(_listOfPins.Count < pins_left)
				{
					_listOfPins.Add(new Vector2(_xPos, _yPos));
					_xPos += 20;
				}
                else
                {
					return;
                }
			}

			//row2
			_xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 + 4;
			_yPos += 5;
			for (int i = 0; i < 3; i++)
			{
				if (_listOfPins.Count < pins_left)
				{
					_listOfPins.Add(new Vector2(_xPos, _yPos));
					_xPos += 20;
				}
				else
				{
					return;
				}
			}
			//row 3
			_xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 + 14;
			_yPos += 5;
			for (int i = 0; i < 2; i++)
			{
				if (_listOfPins.Count < pins_left)
				{
					_listOfPins.Add(new Vector2(_xPos, _yPos));
					_xPos += 20;
				}
				else
				{
					return;
				}
			}

			//row 4
			_xPos = GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2 + 24;
			_yPos += 5;
			for (int i = 0; i < 1; i++)
			{
				if (_listOfPins.Count < pins_left)
				{
					_listOfPins.Add(new Vector2(_xPos, _yPos));
					_xPos += 20;
				}
				else
				{
					return;
				}
			}

		}


		public void UpdateConfiguration()
        {

			// Anchors on the top-left cell stored at construction.
			AddPinsAfterRotate(_listOfPoint[0].X, _listOfPoint[0].Y);

		}
		public void Draw(SpriteBatch spriteBatch)
		{


			string name = _board_image;
			// The board is drawn centred on position plus its shake offset. The pieces use a
			// separate offset, so they shake on their own.
			spriteBatch.Draw(GamePlay.Instance._assets[(int)_Image_Index.other_images], position + _tween.Location, GamePlay._sprites[name]._source, Color.White, GamePlay._sprites[name].angle, GamePlay._sprites[name].center, board_scale, SpriteEffects.None, 0);

            
			if(_pin_color!="")
            {

				for(int i=0;i<_listOfPins.Count;i++)
                {

					name = image_pin;
					spriteBatch.Draw(GamePlay.Instance._assets[(int)_Image_Index.other_images], _listOfPins[i] + _tween_pin.Location, GamePlay._sprites[name]._source, Color.White, GamePlay._sprites[name].angle, GamePlay._sprites[name].center, 0.4f, SpriteEffects.None, 0);

				}

            }
            else
            {

				for (int i = 0; i < _listOfPins.Count; i++)
				{

					// Layer i uses image i+1. Removing from the end therefore drops the
					// highest-numbered layer first, which matches the image name CheckForAdjacent
					// gives the flying piece.
					name = "brownie_plate_" + (i + 1);
					spriteBatch.Draw(GamePlay.Instance._assets[(int)_Image_Index.other_images], _listOfPins[i] + _tween_pin.Location, GamePlay._sprites[name]._source, Color.White, GamePlay._sprites[name].angle, GamePlay._sprites[name].center, 0.5f, SpriteEffects.None, 0);

				}

            }

		}

      

		public bool CheckForAdjacent(int _row,int _col,string _color = "")
		{
		  
			for(int i=0;i<_listOfPoint.Length;i++)
            {

				// Only a hit on one of the four covered cells counts. Any other cell falls through
				// to false.
				if(_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {

					if (_pin_color == "")
                    {

						int collect_position = -1;
						// ResourcesToCollect reports whether the level has this goal and gives its
						// counter index. The layer is removed either way.
						if(GamePlay.Instance.ResourcesToCollect("Bowling_Pin",out collect_position))
                        {

							// The flight starts at the top layer's spot with image
							// brownie_plate_N, where N is the current count. That is the same
							// image Draw gives this layer.
							GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], collect_position, (int)_Image_Index.other_images, "brownie_plate_" + _listOfPins.Count, 0.5f, 0));

						}
						
							_listOfPins.RemoveAt(_listOfPins.Count - 1);
					
					}
					else
                    {

						int collect_position = -1;

						// An empty blast colour knocks a pin from any board. A coloured blast only
						// knocks pins of its own colour; any other colour leaves the pins standing
						// but still shakes the board.
						if (_color == "")
                        {

							if (GamePlay.Instance.ResourcesToCollect("Colored_Bowling_Pin",out collect_position))
							{

								GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], collect_position, 0));

							}

							// Also launches a falling copy of the pin from its spot, with random
							// values from 80 to 99 and from 3 to 14, since Next excludes its upper
							// bound.
							GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));

							 _listOfPins.RemoveAt(_listOfPins.Count - 1);

						}
            			else if (_color == _pin_color)
                        {

							if (GamePlay.Instance.ResourcesToCollect("Colored_Bowling_Pin",out collect_position))
							{

								GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], collect_position, 0));

							}
							
							GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));
							 _listOfPins.RemoveAt(_listOfPins.Count - 1);

						}

					}

					// Killing the running tweens first makes each hit restart the shake instead of
					// stacking it. The board jumps 10 px right and eases back over 0.3 s, and the
					// pins jump 15 px and ease back over 0.4 s.
					GamePlay.Instance.screenManager.tweenManager.killTarget(_tween);

					_tween.Location = new Vector2(10, 0);

					Tween.to(_tween, (int)TweenPos.Location, 0.3f).target(0, 0).ease(TweenEquations.easeOutBack).start(GamePlay.Instance.screenManager.tweenManager);


					GamePlay.Instance.screenManager.tweenManager.killTarget(_tween_pin);

					_tween_pin.Location = new Vector2(15, 0);

					Tween.to(_tween_pin, (int)TweenPos.Location, 0.4f).target(0, 0).ease(TweenEquations.easeOutBack).start(GamePlay.Instance.screenManager.tweenManager);



					// Clearing the last piece bursts at the footprint centre, frees all four cells
					// and returns true. A hit that leaves pieces standing falls through to false.
					if (_listOfPins.Count == 0) 
					{


						if (_pin_color == "")
						{
							GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(2, position, new int[] { 55, 59, 57, 58, 59, 59, 56, 59 }));
						 

						}
						else
						{

							int pin_col = Convert.ToInt32(_pin_color) - 1;
							// Each colour takes three consecutive particle indices: colour "2"
							// gives pin_col 1 and indices 125, 126 and 127.
							GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(0, position, new int[] { 122 + pin_col * 3, 122 + pin_col * 3 + 1, 122 + pin_col * 3 + 2, 141, 140, 141, 141, 140 }));

						}
						
						for (int j=0;j<_listOfPoint.Length;j++)
                        {

							GamePlay._matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";

						}
						
						return true;
					}
				}

            }

			return false;

		}

	}
}
