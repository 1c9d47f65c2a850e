/*
 * Keeps static banks of sound effect instances and songs keyed by alias, loaded from the Sound/
 * content folder, and plays, pauses and stops them by alias. Each alias holds one
 * SoundEffectInstance, so a file loaded under several numbered aliases gives independent voices
 * that can sound at once; PlayEffect and AudioEffect choose among such aliases. Effects are gated
 * by MainPage.settingArray[0] and music by settingArray[1], each enabled when the entry is 0,
 * though some overloads skip the check. Unknown aliases are ignored rather than raising errors.
 * LoadSounds and LoadMusic must run before playback, or every lookup misses.
 */
using System;
using System.Collections.Generic;
//Audio namespaces
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Shared
{
    public class AudioManager
    {
        #region Declarations

        private static readonly string soundAssetLocation = "Sound/";
        /// <summary>
        /// One instance per alias, so a single alias can voice only one copy of its sound at a
        /// time. The dictionaries are public and static and are shared by the whole program.
        /// </summary>
        public static Dictionary<string, SoundEffectInstance> soundBank = new Dictionary<string, SoundEffectInstance>();
        public static Dictionary<string, Song> musicBank = new Dictionary<string, Song>();
        static AudioManager audioManager = null;
        #endregion

        #region Properties
        public static AudioManager Instance
        {
            get { return audioManager; }
        }
        #endregion

        #region Sound_Loading
        /// <summary>
        /// Load a sound into the sound bank given content and an alias
        /// </summary>
        /// <param name="contentName">Name of the content XNB file</param>
        /// <param name="alias">Name of the sound entry to store in the bank</param>
        /// <param name="contentManager">Content manager to use</param>
        public static void LoadSound(string contentName, string alias, ContentManager contentManager)
        {
            // The instance is created before the alias check, so a repeated alias loads and then
            // drops a fresh instance, and the first registration wins. ContentManager caches the
            // asset, so several aliases of one file share one SoundEffect but each gets its own
            // instance.
            SoundEffectInstance sound = contentManager.Load<SoundEffect>(soundAssetLocation + contentName).CreateInstance();
            if (!soundBank.ContainsKey(alias))
                soundBank.Add(alias, sound);
        }

        #endregion

        #region Music_Loading
        /// <summary>
        /// Load a song into the music bank given a content name and an alias
        /// </summary>
        /// <param name="contentName">Name of the content XNB file</param>
        /// <param name="alias">Name of the sound entry to store in the bank</param>
        /// <param name="contentManager">Content Manager to use</param>
        public static void LoadSong(string contentName, string alias, ContentManager contentManager)
        {
            Song music = contentManager.Load<Song>(soundAssetLocation + contentName);
            // As with sounds, a duplicate alias keeps the first song it was given.
            if (!musicBank.ContainsKey(alias))
                musicBank.Add(alias, music);
        }
        #endregion

        #region Assets_Loading
        /// <summary>
        /// Files that need overlapping playback are registered several times under numbered
        /// aliases. Some sets count from 0 (TNT0 to TNT2, special0 to special3) and others from 1,
        /// and callers must use the matching names.
        /// </summary>
        public static void LoadSounds(ContentManager contentManager)
        {
            LoadSound("click", "click", contentManager);
            LoadSound("match", "match1", contentManager);
            LoadSound("match", "match2", contentManager);
            LoadSound("match", "match3", contentManager);

            LoadSound("TNT", "TNT0", contentManager);
            LoadSound("TNT", "TNT1", contentManager);
            LoadSound("TNT", "TNT2", contentManager);

            LoadSound("star_earn", "star_earn", contentManager);

            LoadSound("TNTBig", "TNTBig", contentManager);

            LoadSound("pet_collect", "pet1", contentManager);
            LoadSound("pet_collect", "pet2", contentManager);
            LoadSound("pet_collect", "pet3", contentManager);

            LoadSound("rocket", "rocket", contentManager);

            LoadSound("sound_tool_same", "sound_tool_same", contentManager);

            LoadSound("MagnetShoot", "MagnetShoot", contentManager);
            // Missle is its own file, while Missle1 and Missle2 share another, which gives
            // PlayEffect("Missle") three voices to choose from.
            LoadSound("Missle", "Missle", contentManager);
            LoadSound("Missle1", "Missle1", contentManager);
            LoadSound("Missle1", "Missle2", contentManager);

            LoadSound("BubbleCrush", "BubbleCrush", contentManager);

            LoadSound("ring", "ring", contentManager);

            LoadSound("fly_target", "collect1", contentManager);
            LoadSound("fly_target", "collect2", contentManager);
            LoadSound("fly_target", "collect3", contentManager);
            LoadSound("fly_target", "collect4", contentManager);

            LoadSound("GenBomb", "special0", contentManager);
            LoadSound("GenBomb", "special1", contentManager);
            LoadSound("GenBomb", "special2", contentManager);
            LoadSound("GenBomb", "special3", contentManager);

            LoadSound("win", "win", contentManager);
            LoadSound("failed", "failed", contentManager);
            LoadSound("sound_star1", "achieve_star1", contentManager);
            LoadSound("sound_star2", "achieve_star2", contentManager);
            LoadSound("sound_star3", "achieve_star3", contentManager);

            LoadSound("bricks", "bricks1", contentManager);
            LoadSound("bricks", "bricks2", contentManager);
            LoadSound("bricks", "bricks3", contentManager);

            LoadSound("3_webCreated", "web_create", contentManager);
            LoadSound("power_select", "power_select", contentManager);

            LoadSound("merge", "merge", contentManager);

            LoadSound("glass2", "butterfly_glass", contentManager);

            LoadSound("all_blast_start", "all_blast_start", contentManager);
            LoadSound("all_blast", "all_blast", contentManager);

            LoadSound("glass", "ice1", contentManager);
            LoadSound("glass", "ice2", contentManager);
            LoadSound("glass", "ice3", contentManager);

            LoadSound("crystal", "crystal", contentManager);

            LoadSound("shuffle", "shuffle", contentManager);
            LoadSound("hammer", "hammer", contentManager);
            LoadSound("special", "special", contentManager);
            LoadSound("create_special", "create_special", contentManager);
            LoadSound("coin", "coin1", contentManager);
            LoadSound("coin", "coin2", contentManager);
            LoadSound("coin", "coin3", contentManager);

            LoadSound("4_web", "web1", contentManager);
            LoadSound("4_web", "web2", contentManager);
            LoadSound("4_web", "web3", contentManager);

            LoadSound("wrong_piece", "wrong_piece", contentManager);

            LoadSound("colored_brick", "colored_brick1", contentManager);
            LoadSound("colored_brick", "colored_brick2", contentManager);
            LoadSound("colored_brick", "colored_brick3", contentManager);

            // achieve0 to achieve4 map praise clips by index; the excellent clip is registered
            // twice, at 2 and at 4.
            LoadSound("great", "achieve0", contentManager);
            LoadSound("perfect", "achieve1", contentManager);
            LoadSound("excellent", "achieve2", contentManager);
            LoadSound("delicious", "achieve3", contentManager);
            LoadSound("excellent", "achieve4", contentManager);
        }


        public static void LoadMusic(ContentManager contentManager)
        {
            // The only song registered; PlayMusic and PlayBackgroundMusic find it under the alias
            // bg.
            LoadSong("bg","bg",contentManager);
        }
        #endregion


        #region Playing_Methods
        /// <summary>
        /// Get a sound in the sound bank given an alias
        /// </summary>
        /// <param name="soundName">Name of sound in bank</param>
        public SoundEffectInstance this[string soundName]
        {
            get
            {
                // Returns null instead of throwing for an unknown alias. Although this is an
                // instance indexer, it reads the static bank.
                if (soundBank.ContainsKey(soundName))
                {
                    return soundBank[soundName];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Play a sound in the sound bank given an alias
        /// </summary>
        /// <param name="soundName">Name of sound in bank</param>
        public static void PlaySound(string soundName)
        {
            // Plays only while the effects setting is 0; a missing alias is silently skipped.
            if (MainPage.settingArray[0] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                {
                    soundBank[soundName].Play();
                }
            }
        }

        /// <summary>
        /// Play Music
        /// </summary>
        /// <param name="soundName"></param>
        public static void PlayMusicAsEffect(string soundName, bool isLooped)
        {
            // Gated by the music setting rather than the effects setting, so a clip played this
            // way follows the music toggle.
            if (MainPage.settingArray[1] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                {
                    if (soundBank[soundName].IsLooped != isLooped)
                        soundBank[soundName].IsLooped = isLooped;

                    soundBank[soundName].Play();
                }
            }
        }
        /// <summary>
        /// Play a sound in the bank with the given looping
        /// </summary>
        /// <param name="soundName">Name of the sound in the bank</param>
        public static void PlaySound(string soundName, bool isLooped)
        {
            {
                // Unlike the one-argument overload, this ignores both settings and plays whenever
                // the alias exists.
                if (soundBank.ContainsKey(soundName))
                {
                    if (soundBank[soundName].IsLooped != isLooped)
                        soundBank[soundName].IsLooped = isLooped;

                    soundBank[soundName].Play();
                }
            }
        }
        public static Boolean ReturnSoundState(string soundName) {
            // True only when effects are enabled, the alias exists and its instance is playing.
            // With effects disabled it is always false, which sends PlayEffect straight to
            // PlaySound, and that then does nothing either.
            if (MainPage.settingArray[0] == 0)
            {
                if (!soundBank.ContainsKey(soundName))
                {
                    return false;
                }
                else {
                    if (soundBank[soundName].State == SoundState.Playing)
                    {
                        return true;
                    }
                    else {
                        return false;
                    }
                }
            }
            else {
                return false;
            }
        }
        /// <summary>
        /// Picks the first idle voice among name, name1 and name2, in that order. Example:
        /// PlayEffect("Missle") while Missle is playing and Missle1 is idle plays Missle1; if all
        /// three are playing, it calls Play on Missle again. Only aliases with exactly these
        /// suffixes take part.
        /// </summary>
        public static void PlayEffect(string effectName) {
            if (ReturnSoundState(effectName))
            {
                if (ReturnSoundState(effectName + "1"))
                {
                    if (ReturnSoundState(effectName + "2"))
                    {
                        PlaySound(effectName);
                    }
                    else {
                        PlaySound(effectName + "2");
                    }
                }
                else {
                    PlaySound(effectName + "1");
                }
            }
            else {
                PlaySound(effectName);
            }
        }
        /// <summary>
        /// No settings check. The volume stays set on the shared instance, so later plays of this
        /// alias through the other overloads use it too.
        /// </summary>
        public static void PlaySound(string soundName, bool isLooped, float volume)
        {
            
            if (soundBank.ContainsKey(soundName))
            {
                if (soundBank[soundName].IsLooped != isLooped)
                    soundBank[soundName].IsLooped = isLooped;
                soundBank[soundName].Volume = volume;

                soundBank[soundName].Play();
            }
        }

        /// <summary>
        /// Stop a sound in the sound bank given an alias
        /// </summary>
        /// <param name="soundName">Name of sound in bank</param>
        public static void StopSound(string soundName)
        {
            if (soundBank.ContainsKey(soundName))
            {
                soundBank[soundName].Stop();
            }
        }

        /// <summary>
        /// Stop all sounds being played.
        /// </summary>
        public static void StopSounds()
        {
            // Stops every instance that is not already stopped, paused ones included.
            foreach (SoundEffectInstance sound in soundBank.Values)
            {
                if (sound.State != SoundState.Stopped)
                {
                    sound.Stop();
                }
            }
        }

        /// <summary>
        /// If resumeSounds is true it resumes all paused sounds, otherwise it pauses all sounds currently playing
        /// </summary>
        /// <param name="resumeSounds"></param>
        public static void PauseResumeSounds(bool resumeSounds)
        {
            // state is the state to act on: resuming touches only paused instances and pausing
            // touches only playing ones, so stopped sounds are never started.
            SoundState state = resumeSounds ? SoundState.Paused : SoundState.Playing;
            foreach (SoundEffectInstance sound in soundBank.Values)
            {
               
                if (sound.State == state)
                {
                    if (resumeSounds)
                    {
                        sound.Resume();
                    }
                    else
                    {
                        sound.Pause();
                    }
                }
            }
        }

        /// <summary>
        /// Play the background song
        /// </summary>
        /// <param name="musicSoundName">Name of the song in the bank</param>
        public static void PlayMusic(string musicSoundName, bool isRepeat)
        {
            // Requires the music setting to be 0 and the game to control the media player; while
            // the user's own music is playing, GameHasControl is false and nothing changes.
            if (MainPage.settingArray[1] == 0)
            {
                if (!MediaPlayer.GameHasControl)
                    return;
                if (musicBank.ContainsKey(musicSoundName))
                {
                    if (MediaPlayer.State != MediaState.Stopped)
                        MediaPlayer.Stop();
                    // Media player failures are swallowed. IsRepeating and the 0.75 volume are set
                    // after Play, so both are skipped when Play throws.
                    try{
                        MediaPlayer.Play(musicBank[musicSoundName]);
                        MediaPlayer.IsRepeating = isRepeat;
                        MediaPlayer.Volume = .75f;}
                        catch(UnauthorizedAccessException ex){}
                        catch(InvalidOperationException ex1){}
                }
            }
        }
        /// <summary>
        /// Same as PlayMusic, but it leaves MediaPlayer.Volume unchanged, so the volume stays at
        /// whatever was last set.
        /// </summary>
        public static void PlayBackgroundMusic(string musicSoundName, bool isRepeat)
        {
            if (MainPage.settingArray[1] == 0)
            {
                if (!MediaPlayer.GameHasControl)
                    return;
                if (musicBank.ContainsKey(musicSoundName))
                {
                    if (MediaPlayer.State != MediaState.Stopped)
                        MediaPlayer.Stop();
                    try
                    {
                        MediaPlayer.Play(musicBank[musicSoundName]);
                        MediaPlayer.IsRepeating = isRepeat;
                    }
                    catch (UnauthorizedAccessException ex) { }
                    catch (InvalidOperationException ex1) { }
                }
            }
        }
        /// <summary>
        /// Stop the song in music
        /// </summary>
        public static void StopMusic()
        {
            // Does not check the music setting, so it also stops music that was started while the
            // setting allowed it.
            if (!MediaPlayer.GameHasControl)
                return;
            if (MediaPlayer.State != MediaState.Stopped)
                MediaPlayer.Stop();
        }
        #endregion
    }
}
