/*
 * Runs a single-choice survey on one page. When the page appears, it shows a waiting dialog and
 * asks the shop service for the survey. The callback then shows the first question and the start
 * panel, the thanks panel, or an error. The start button swaps the start panel for the questions,
 * and Back and Next move a shared question index. Next won't advance until an answer of the
 * current question is flagged as selected. On the last question, Next sends one answer per
 * question, and the completion callback shows the thanks panel and any earned points.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyPage : ContentPage
    {
        /// <summary>
        /// Null until the load callback succeeds; the Next, Back and selection handlers all index
        /// into its Questions list.
        /// </summary>
        private SurveyDTO _survey;
        /// <summary>
        /// Zero-based index of the shown question, kept between 0 and Questions.Count - 1 by the
        /// Back and Next handlers.
        /// </summary>
        private int _currentQuestion;
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        /// <summary>
        /// Passed to GetSurvey on each appearance; submission uses the ID of the loaded survey
        /// instead.
        /// </summary>
        private int _surveyID;

        public SurveyPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, int surveyID)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _surveyID = surveyID;

            // Runs after InitializeComponent so the named XAML controls exist before texts and
            // handlers are attached.
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.SURVEY);

            ThanksMessageTitle.Text = Lang.Get(LangKey.THANK_YOU);
            ThanksMessage.Text = Lang.Get(LangKey.SURVEY_COMPLETED_DESCRIPTION);
            SurveyDoneButton.Text = Lang.Get(LangKey.OK);

            StartButton.Text = Lang.Get(LangKey.START);
            BackButton.Text = Lang.Get(LangKey.BACK);
            NextButton.Text = Lang.Get(LangKey.NEXT);

            // Images are embedded resources named under this type's namespace, e.g.
            // Magnet.Mobile.Images.icdone.png.
            SurveyEndImage.Source = ImageSource.FromResource($"{GetType().Namespace}.Images.icdone.png");
            StarImage.Source = ImageSource.FromResource($"{GetType().Namespace}.Images.icfullstar.png");
            StartStarImage.Source = ImageSource.FromResource($"{GetType().Namespace}.Images.icfullstar.png");

            StartButton.Clicked += (s, e) =>
            {
                StartStackLayout.IsVisible = false;
                QuestionsFlex.IsVisible = true;
            };

            NextButton.Clicked += (s, e) =>
            {
                // Selection is read from the IsSelected flags on the answer objects, not from the
                // list view's SelectedItem, which the selection handler clears.
                if (_survey.Questions[_currentQuestion].Answers.Where(x => x.IsSelected).Count() > 0)
                {
                    // With 3 questions at index 1, 3 > 2 passes, the index becomes 2, and 3 == 2 +
                    // 1 turns the button into Finish; at index 2, 3 > 3 fails and the survey is
                    // submitted.
                    if (_survey.Questions.Count > _currentQuestion +1 )
                    {
                        _currentQuestion++;
                        ShowQuestion();
                        BackButton.IsVisible = true;
                        // BackBoxView is toggled opposite to BackButton, here and in the Back
                        // handler.
                        BackBoxView.IsVisible = false;

                        if (_survey.Questions.Count == _currentQuestion + 1)
                        {
                            NextButton.Text = Lang.Get(LangKey.FINISH);
                        }
                    }
                    else
                    {
                        CompleteSurvey();
                    }
                }
                else
                {
                    _messageDialog.Show(Lang.Get(LangKey.ERROR), Lang.Get(LangKey.PLEASE_SELECT_AN_ANSWER), Lang.Get(LangKey.OK));
                }
            };

            BackButton.Clicked += (s, e) =>
            {
                if (_currentQuestion > 0)
                {
                    _currentQuestion--;
                    ShowQuestion();

                    if (_currentQuestion == 0)
                    {
                        BackButton.IsVisible = false;
                        BackBoxView.IsVisible = true;
                    }

                    // A step back always leaves a question ahead, so the Finish label set by Next
                    // is reverted.
                    NextButton.Text = Lang.Get(LangKey.NEXT);
                }
            };

            SurveyDoneButton.Clicked += (s, e) =>
            {
                // Returns to the previous page on the navigation stack; the returned task is not
                // awaited.
                Navigation.PopAsync();
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance of the page, so coming back to it loads the survey again.
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetSurvey(_surveyID, HandleGetSurveyCompleted);
        }
        private void HandleGetSurveyCompleted(RestResponse<BaseResponse<SurveyDTO>> response)
        {
            // Posts the UI work to the main thread, where Xamarin.Forms controls must be changed.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed transport status, a response body and error code 0.
                // Error code 6000 skips the questions and shows the thanks panel, and anything
                // else goes to the service's error display.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _survey = response.Data.Data;
                    ShowQuestion();
                    StartStackLayout.IsVisible = true;
                }
                else if (response.Data != null && response.Data.ErrorCode == 6000)
                {
                    StartStackLayout.IsVisible = false;
                    QuestionsFlex.IsVisible = false;
                    PointFlexLayout.IsVisible = false;
                    ThanksMessageFlexLayout.IsVisible = true;
                }
                else
                {
                    // response.Data can be null here when the transport did not complete; it is
                    // passed on as is.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }


        private void ShowQuestion()
        {
            NameLabel.Text = _survey.Name;
            DescriptionLabel.Text = _survey.Description;

            // With zero or negative reward points, the reward message container is hidden instead
            // of filled.
            if (_survey.RewardPoints > 0)
            {
                RewardPointMessageLabel.Text = string.Format(Lang.Get(LangKey.SURVEY_REWARD_POINT_FORMAT), _survey.RewardPoints);
            }
            else
            {
                StartMessageFlexLayout.IsVisible = false;
            }

            // One-based position, e.g. index 0 of 4 questions reads 1 / 4.
            QuestionNumberLabel.Text = $"{_currentQuestion + 1} / {_survey.Questions.Count}";
            QuestionLabel.Text = _survey.Questions[_currentQuestion].Question;
            SurveyQuestionListView.ItemsSource = _survey.Questions[_currentQuestion].Answers;
            // Height is 55 units per answer, so three answers give a 165-unit list.
            SurveyQuestionListView.HeightRequest = _survey.Questions[_currentQuestion].Answers.Count() * 55;
            SurveyQuestionListView.ItemSelected += SurveyQuestionListView_ItemSelected;
        }
        /// <summary>
        /// Makes the list single-choice by clearing the flag on each answer of the current question
        /// and flagging the tapped one. It then resets SelectedItem so the same row can be tapped
        /// again. That reset raises this event again with null, which the null check ignores.
        /// </summary>
        private void SurveyQuestionListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                foreach (var item in _survey.Questions[_currentQuestion].Answers)
                {
                    item.IsSelected = false;
                }

                ((SurveyAnswerDTO)e.SelectedItem).IsSelected = true;
                SurveyQuestionListView.SelectedItem = null;
            }
        }

        private void CompleteSurvey()
        {
            // One entry per question, pairing the question ID with the ID of its selected answer.
            List<SurveyQuestionAnswerDTO> answers = new List<SurveyQuestionAnswerDTO>();
            foreach (var question in _survey.Questions)
            {
                // SingleOrDefault throws if more than one answer is flagged; the selection handler
                // keeps at most one flagged per question.
                var answer = question.Answers.Where(x => x.IsSelected).SingleOrDefault();
                SurveyQuestionAnswerDTO questionAnswerDTO = new SurveyQuestionAnswerDTO() { QuestionID = question.ID, AnswerID = answer.ID };
                answers.Add(questionAnswerDTO);
            }

            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            // The result arrives in HandleCompleteSurveyCompleted, which hides the dialog shown
            // just above.
            _shopService.CompleteSurvey(_survey.ID, answers, HandleCompleteSurveyCompleted);
        }

        private void HandleCompleteSurveyCompleted(RestResponse<BaseResponse<SurveyCompletedDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    StartStackLayout.IsVisible = false;
                    QuestionsFlex.IsVisible = false;
                    ThanksMessageFlexLayout.IsVisible = true;

                    // The points panel shows only when the server reports more than zero earned
                    // points.
                    if (response.Data.Data.EarnedPoints > 0)
                    {
                        PointFlexLayout.IsVisible = true;
                        PointLabel.Text = string.Format(Lang.Get(LangKey.REWARD_POINT_FORMAT), response.Data.Data.EarnedPoints);
                    }
                    else
                    {
                        PointFlexLayout.IsVisible = false;
                    }

                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
