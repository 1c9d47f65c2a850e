/*
 * Counts app launches and, at fixed launch counts, asks the player to rate the game. Initialise
 * fills the shared word list with a title, two messages and two button captions. It then either
 * reads and advances the stored launch count (normal start) or forces the first prompt (isGame).
 * For any prompt state it fills the text properties and switches the screen manager to the rate
 * popup. Review records the player as reviewed and opens the store page. All callers go through
 * the single Default instance, whose state persists between calls.
 */
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Plugin.CurrentActivity;
using Toy_Blast;

namespace Shared.Helpers
{
    public enum FeedbackState
    {
        Inactive,
        FirstReview,
        SecondReview,
        ThirdReview,
        FourthReview,
        FIFTHReview,
        Feedback
    }

    public class FeedbackHelper
    {
        #region Vars

        private const string LAUNCH_COUNT = "LAUNCH_COUNT";
        private const string REVIEWED = "REVIEWED";
        /// <summary>
        /// Prompts fire only when the incremented count exactly equals one of these five values, so
        /// a count of 25 or 55 shows nothing.
        /// </summary>
        private const int FIRST_COUNT = 10;
        private const int SECOND_COUNT = 20;
        private const int THIRD_COUNT = 30;
        private const int FOURTH_COUNT = 40;
        private const int FIFTH_COUNT = 50;
        // Added words capabilities
        public static List<string> wordsList = new List<string>();
        private int _launchCount;
        private bool _reviewed;
        /// <summary>
        /// The only instance; the constructor is private, so all state lives here.
        /// </summary>
        public static readonly FeedbackHelper Default = new FeedbackHelper();
        /// <summary>
        /// Left unset, this stays at the enum default, Inactive, and Initialise then shows no
        /// prompt.
        /// </summary>
        private FeedbackState _state;


        public FeedbackState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string Message { get; set; }
        private string Title { get; set; }
        private string YesText { get; set; }
        private string NoText { get; set; }
        #endregion

        #region Constructor & Initialise

        private FeedbackHelper()
        {
        }
        #endregion

        #region Reviewed State Methods

        /// <summary>
        /// Reads the count from settingArray[3] and the reviewed flag from settingArray[2], where
        /// any nonzero value counts as reviewed. Any exception is swallowed, and the fields keep
        /// whatever they held before.
        /// </summary>
        private void LoadState()
        {
            try
            {
                _launchCount = MainPage.settingArray[3];
                if (MainPage.settingArray[2] == 0)
                    _reviewed = false;
                else
                    _reviewed = true;
                // A reviewed player is never counted again and never prompted.
                if (!_reviewed)
                {
                    _launchCount++;
                    // Example: a stored 19 becomes 20 here and selects SecondReview. A stored 20
                    // becomes 21, which leaves _state unchanged.
                    if (_launchCount == FIRST_COUNT)
                    {
                        _state = FeedbackState.FirstReview;
                    }
                    else if (_launchCount == SECOND_COUNT)
                    {
                        _state = FeedbackState.SecondReview;
                    }
                    else if (_launchCount == THIRD_COUNT)
                    {
                        _state = FeedbackState.ThirdReview;
                    }
                    else if (_launchCount == FOURTH_COUNT)
                    {
                        _state = FeedbackState.FourthReview;
                    }
                    else if (_launchCount == FIFTH_COUNT)
                    {
                        _state = FeedbackState.FIFTHReview;
                    }

                    // The new count is saved on every unreviewed launch, not only at the
                    // thresholds, so counting carries across runs.
                    StoreState();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the count as text through MainPage.Instance.UpdateInfo under key 4. Failures are
        /// ignored.
        /// </summary>
        private void StoreState()
        {
            try
            {
                MainPage.Instance.UpdateInfo(4, "" + _launchCount);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The in-memory flag is set before the save, so it holds even if UpdateInfo throws.
        /// </summary>
        public void Reviewed()
        {
            _reviewed = true;
            try
            {
                MainPage.Instance.UpdateInfo(3, "1");
            }
            catch
            {
            }
        }
        #endregion

        #region Message Methods

        /// <summary>
        /// Clearing first keeps repeated calls from growing the list. The branches below rely on
        /// entries 0 to 4 being in exactly this order.
        /// </summary>
        public void Initialise(ScreenManager screenManager, bool isGame = false)
        {
            wordsList.Clear();

            wordsList.Add("Enjoying Pet Blast?");
            wordsList.Add("We'd love you to rate our game.#Showing us some love on the store#helps us to continue to work on the#game and make things even better!");
            wordsList.Add("You look to be getting a lot of#use out of our game!#Please give us 5 rating to#show your appreciation.");
            wordsList.Add("rate now");
            wordsList.Add("may be later");


            // With isGame the stored count is neither read nor advanced, and the first prompt is
            // shown unconditionally.
            if (!isGame)
                LoadState();
            else
            {
                _state = FeedbackState.FirstReview;
            }
            // The first, third and fifth prompts use message 1, and the second and fourth use
            // message 2. Inactive and Feedback fall through with no popup.
            if (State == FeedbackState.FirstReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
                return;
            }
            if (State == FeedbackState.SecondReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
                return;
            }
            if (State == FeedbackState.ThirdReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
                return;
            }
            if (State == FeedbackState.FourthReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
                return;
            }
            if (State == FeedbackState.FIFTHReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
                return;
            }
        }

        private void ShowMessage(ScreenManager screenManager)
        {
            // Switches to the RatePopUp singleton. The Title, Message and button texts must
            // already be set at this point.
            screenManager.setCurrentScreen(RatePopUp.Instance, true, false);
        }

        /// <summary>
        /// The player is marked reviewed before the store opens, so this holds even when no app can
        /// handle the link.
        /// </summary>
        public void Review()
        {
            Reviewed();
            var playStore = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, playStore);
            // Starting the intent only when at least one activity resolves it avoids Android's
            // error for an unhandled market link.
            if (Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
                Activity1._instance.StartActivity(intent);
        }
        #endregion
    }
}
