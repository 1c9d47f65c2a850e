/*
 * Flies one collected item from the board to its level goal counter and settles the count when it
 * lands. Every constructor first reserves the item against the goal's Target_count. If the goal is
 * already met, the item is flagged for deletion and usually shows a burst instead of flying.
 * Update is called each frame with this object's index in _listOfCollect. It removes flagged items
 * at once, and on arrival it scales the counter, plays the sound, lowers the displayed count and
 * adds a tick when that count reaches zero. A fading trail of past positions is kept and drawn
 * behind the item.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using TweenAccesors;

namespace Toy_Blast
{
    class Collect : StaticThing
    {
        public Vector2 current;
        Vector2 final;
        float speed;
        public int scale;
        /// <summary>
        /// The amount each item counts against both goal counters; every constructor sets it to 1.
        /// </summary>
        public int score;
        public bool canMove;

        /// <summary>
        /// One sound shared by every flying item.
        /// </summary>
        static AudioEffect _sound = new AudioEffect("collect", 4);

        TweenTexture2D tweenObject;
        int position_in_list;
		/// <summary>
		/// Set when the goal was already met at launch. Update then drops the object on its first
		/// call.
		/// </summary>
		bool deleteObject;

		/// <summary>
		/// Trail points: X and Y hold a past position and Z holds its remaining opacity.
		/// </summary>
		List<Vector3> _smoke_positions = new List<Vector3>();
        /// <summary>
        /// Uses the goal's own mapped image, with its texture taken from LevelPage. Bowling pin
        /// goals start and end at zero scale and use the UpdateTween variant with 3. When the goal
        /// is already met, nothing is shown and the object is simply deleted.
        /// </summary>
        public Collect(Vector2 current_pos,int position, float delay=0)
        {
			position_in_list = position;

            current = new Vector2(current_pos.X, current_pos.Y);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;

            scale = 0;
            score = 1;

			string image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
            int texture_index= GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;

			switch (GamePlay.Instance._list_of_target[position].Matrix_value)
			{

				case GamePlay.noSpace:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_left:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_right:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_down_left:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_down_right:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;


			}

			Vector2 _scale = new Vector2(GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale, GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale);
			float _default_scale = GamePlay.Instance._list_of_target[position]._default_scale;

			if (image_name == "Bowling_Pin" || image_name == "Colored_Bowling_Pin")
			{

				_scale = new Vector2(0, 0);
				_default_scale = 0;

			}


			tweenObject = new TweenTexture2D(LevelPage.Instance._textures[texture_index], current, _scale, 0, Color.White, image_name);

			tweenObject._final_scale = _default_scale;

			canMove = true;

            if (!AddLevelTarget())
			{

				if (image_name == "Bowling_Pin" || image_name == "Colored_Bowling_Pin")
				{

					GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 3);

				}
				else
				{

					GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);

				}

            }

        }

		/// <summary>
		/// Keeps one tick per goal counter, however many items land after the count reaches zero.
		/// </summary>
		bool CheckForTickAdded()
        {

			for(int i=0;i<GamePlay.Instance._list_of_tick.Count;i++)
            {

				if(position_in_list == GamePlay.Instance._list_of_tick[i].position)
                {

					return true;

                }

            }

			return false;

        }

        /// <summary>
        /// The caller chooses the texture from GamePlay._assets and the image name, as
        /// Bowling_Board does for cake layers. Bowling_Pin always starts at 0.53 scale whatever
        /// scale is passed in. Every item ends at the goal's default scale.
        /// </summary>
        public Collect(Vector2 current_pos, int position,int _texture_index,string _image_name,float scale = 1,float delay = 0)
        {
			position_in_list = position;

            current = new Vector2(current_pos.X, current_pos.Y);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;

            this.scale = 0;
            score = 1;

			Vector2 _scale = new Vector2(scale, scale);


			if (_image_name =="Bowling_Pin")
			{

				_scale = new Vector2((float)0.53, (float)0.53);

			}

			tweenObject = new TweenTexture2D(GamePlay.Instance._assets[_texture_index], current, _scale, 0, Color.White, _image_name);

			tweenObject._final_scale = GamePlay.Instance._list_of_target[position]._default_scale;

			canMove = true;

			if (!AddLevelTarget())
			{

				GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);

			}
            else
            {
				// With the goal already met, Toast still flies and has its delete flag cleared.
				// Any other item bursts in place at its start point.
				if(_image_name == "Toast")
                {
					deleteObject = false;

					GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);
				}
                else
                {

					GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(_image_name, current_pos));

				}

            }

        }

		/// <summary>
		/// Works like the previous overload, but starts at a cell centre and takes its texture from
		/// LevelPage. When the goal is already met, the object is just deleted.
		/// </summary>
		public Collect(int row, int col, int position,int _texture_index, string _image_name, float scale = 1, float delay = 0)
		{
			position_in_list = position;

			// This is the cell centre. For example, col 2 with leftGap 10 and 60 px cells gives x
			// = 10 + 120 + 30 = 160.
			current = new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth, GamePlay.upperGap + row * GamePlay.imageHeight) + new Vector2(GamePlay.imageWidth / 2, GamePlay.imageHeight / 2);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;

            this.scale = 0;
            score = 1;

			Vector2 _scale = new Vector2(scale, scale);


			if (_image_name == "Bowling_Pin")
			{

				_scale = new Vector2((float)0.53, (float)0.53);

			}


			tweenObject = new TweenTexture2D(LevelPage.Instance._textures[_texture_index], current, _scale, 0, Color.White, _image_name);

			tweenObject._final_scale = GamePlay.Instance._list_of_target[position]._default_scale;

			canMove = true;

			if (!AddLevelTarget())
			{

				GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);

			}

		}

		/// <summary>
		/// Overload that uses the goal's own image and starts from a cell. With not_visible the
		/// item flies at zero scale using the variant 3 tween. With is_in_merge no effect is shown
		/// when the goal is already met.
		/// </summary>
		public Collect(int row, int col, int position, float delay = 0,bool not_visible = false,bool is_in_merge = false)
		{
			position_in_list = position;

			current = new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth, GamePlay.upperGap + row * GamePlay.imageHeight) + new Vector2(GamePlay.imageWidth / 2, GamePlay.imageHeight / 2);
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;

            scale = 0;
            score = 1;

			string image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
            int texture_index= GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;

			switch (GamePlay.Instance._list_of_target[position].Matrix_value)
			{

				case GamePlay.noSpace:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_left:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_right:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_down_left:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				
				case GamePlay.vase_down_right:
					image_name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
					texture_index = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
					break;
				

			}

			Vector2 _scale = new Vector2(GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale, GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale);
			float _default_scale = GamePlay.Instance._list_of_target[position]._default_scale;
			
			if(not_visible)
            {

				_scale = new Vector2(0, 0);
				_default_scale = 0;

            }

			tweenObject = new TweenTexture2D(GamePlay.Instance._assets[texture_index], current, _scale, 0, Color.White, image_name);

			tweenObject._final_scale = _default_scale;

			canMove = true;

			if (!AddLevelTarget())
			{

				if(not_visible)
                {

					GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 3);

				}
				else
                {

					GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);

				}


			}
            else
            {

				if(!is_in_merge)
                {

					// Effects for a met goal depend on the image: Beach_Ball plays the explosion
					// animation, LaunchPad_2 still flies, and anything else gets a particle burst
					// for the goal index at the cell.
					if (image_name == "Beach_Ball")
					{

						GamePlay.Instance._xml_animations.Add(new Xml_Animation(row, col, "acorn_explosion_", true, false));

					}
					else if (image_name == "LaunchPad_2")
					{
						deleteObject = false;

						GamePlay.Instance.UpdateTween(tweenObject, final, current, delay);

					}
					else
					{
						GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(GamePlay.Instance._list_of_target[position].Index,  row, col, false));
					}

                }



            }


        }

		/// <summary>
		/// list_index must be this object's index in _listOfCollect, and the caller must allow for the
		/// list shrinking during this call.
		/// </summary>
		public void Update(int list_index)
        {

			if (deleteObject)
			{

				GamePlay.Instance._listOfCollect.RemoveAt(list_index);

				return;


			}
			
			// Arrival is tested by exact equality with final, so it relies on the tween ending
			// exactly on the target point.
			if (tweenObject.getPosition() == final)
			{

				GamePlay.Instance._list_of_target[position_in_list].Scale();


				GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect("collect", final));

				_sound.PlaySound();

				AddTarget();

				// The object is now out of the list, but the rest of this call still runs and adds
				// one more trail point.
				GamePlay.Instance._listOfCollect.RemoveAt(list_index);

			}


			// Each frame adds a point at opacity 0.2 and fades every point by 0.025. A point is
			// dropped once the next step would reach zero, so it is drawn for about 7 frames, from
			// 0.175 down to 0.025.
			_smoke_positions.Add(new Vector3(tweenObject.getPosition().X, tweenObject.getPosition().Y,(float)0.2));

			for(int i=0;i<_smoke_positions.Count;i++)
            {

				if(_smoke_positions[i].Z - 0.025F > 0)
                {

					Vector3 _trail_point = _smoke_positions[i];
					_trail_point.Z -= (float)0.025;
					_smoke_positions[i] = _trail_point;

                }
                else
                {

					_smoke_positions.RemoveAt(i);
					i--;

				}

            }
		}

        /// <summary>
        /// Reserves the item at launch and returns true when the goal was already met. With
        /// Target_count 1, the first item leaves 0 and flies. The next item would give -1, so the
        /// count is clamped to 0 and that item is flagged for deletion.
        /// </summary>
        bool AddLevelTarget()
        {

            if (GamePlay.Instance._list_of_target[position_in_list].Target_count -score >= 0)
            {

                GamePlay.Instance._list_of_target[position_in_list].Target_count -= score;

                return false;
            }
            else
            {

                GamePlay.Instance._list_of_target[position_in_list].Target_count = 0;
                deleteObject = true;

                return true;

            }

        }

        /// <summary>
        /// Lowers the shown count on arrival. This count is separate from Target_count, which was
        /// reserved at launch, so the visible number drops only as items land. At 1, 1 - 1 is not
        /// above 0, so the count is set to 0 and a tick is added.
        /// </summary>
        void AddTarget()
        {

			if ((GamePlay.Instance._list_of_target[position_in_list].Level_display_count-score) >0)
            {

				GamePlay.Instance._list_of_target[position_in_list].Level_display_count -= score;


			}
            else
            {

				//adding tick
				GamePlay.Instance._list_of_target[position_in_list].Level_display_count = 0;
                if (!CheckForTickAdded())
                {

					GamePlay.Instance._list_of_tick.Add(new Tick(position_in_list));

                }

			}

        }
		public void Draw(SpriteBatch spriteBatch)
		{
			// Trail copies use the item's current image, rotation and scale, tinted by their
			// opacity, and are drawn under the item.
			for(int i=0;i<_smoke_positions.Count;i++)
            {

				spriteBatch.Draw(tweenObject._image, new Vector2(_smoke_positions[i].X,_smoke_positions[i].Y), tweenObject.getSource(), tweenObject.getColor()*_smoke_positions[i].Z, tweenObject.getAngle() + tweenObject.getRotation(), tweenObject.getCenter(), tweenObject.getScale(), SpriteEffects.None, 0);

            }

			tweenObject.Draw(spriteBatch);

		}

	}
}
