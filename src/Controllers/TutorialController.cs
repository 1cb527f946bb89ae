/*
 * Runs a step-by-step tutorial of popup views, which is shown only to players who have not
 * completed it. Each step is first positioned through positionTutorialStep messages. Once as many
 * position messages as there are steps have arrived, the steps are enabled and the first one
 * opens. A touch closes the current step, and its Closed event advances to the next one. After the
 * last step, the tutorial is marked as displayed and all steps are hidden.
 */
using UnityEngine;
using OBTARO.Facemania.Views.Tutorial;
using OBTARO.Facemania.Controllers;
using OBTARO.Facemania.Events;

namespace OBTARO.Facemania.Controllers
{
    public class TutorialController : MonoBehaviour
    {
        public TutorialPopupView[] steps;

        /// <summary>
        /// Counts position messages received, not distinct steps.
        /// </summary>
        int _stepsInitialized = 0;
        int _currentStep = 0;
        bool _completed = false;

        void Start ()
        {
            _completed = PlayerDataController.Instance.WasTutorialDisplayed();

            CreateEventListeners();
            
            DisableAllSteps();
        }

        void OnDestroy ()
        {
            Messenger.Cleanup();
            RemoveEventListeners();
        }

        void CreateEventListeners ()
        {
            EasyTouch.On_TouchDown += HandleEasyTouchOnTouchDown;
            Messenger.AddListener<int, Vector3>(EventsList.positionTutorialStep, HandlePositionTutorialStep);
        }

        void RemoveEventListeners ()
        {
            EasyTouch.On_TouchDown -= HandleEasyTouchOnTouchDown;
            // Any exception from removing the message listener is ignored, so teardown continues.
            try {
                Messenger.RemoveListener<int, Vector3>(EventsList.positionTutorialStep, HandlePositionTutorialStep);
            }
            catch (System.Exception) {}
        }

        /// <summary>
        /// Ignored once the tutorial is completed; otherwise any touch closes the current step.
        /// </summary>
        void HandleEasyTouchOnTouchDown (Gesture gesture)
        {
            if (_completed) {
                return;
            }

            steps[_currentStep].Close();
        }

        void HandlePositionTutorialStep (int step, Vector3 position)
        {
            if (_completed) {
                return;
            }

            // Step numbers are 1-based, so step 1 positions steps[0]. A number above the array
            // length is not applied, but the start check still runs.
            if (steps.Length > step-1) {
                steps[step-1].transform.position = position;
                steps[step-1].SetInitialPosition();

                _stepsInitialized++;
            }

            if (IsInitialized()) {
                StartTutorial();
            }
        }

        void StartTutorial ()
        {
            if (_completed) {
                return;
            }

            EnableAllSteps();

            steps[_currentStep].Closed += HandleStepClosed;
            steps[_currentStep].Open();
        }

        void ShowNextStep ()
        {
            if (_completed) {
                return;
            }

            steps[_currentStep].Closed -= HandleStepClosed;

            // Example: with 3 steps and _currentStep at 2, 3 is not below 3, so the tutorial
            // finishes instead.
            if (_currentStep+1 < steps.Length) {
                _currentStep += 1;

                steps[_currentStep].Closed += HandleStepClosed;
                steps[_currentStep].Open();
            }
            else {
                TutorialFinished();
            }
        }

        void TutorialFinished ()
        {
            PlayerDataController.Instance.MarkTutorialAsDisplayed();

            _completed = true;
            DisableAllSteps();
        }

        void ResetTutorial ()
        {
            _completed = false;
            _currentStep = 0;
            StartTutorial();
        }

        void HandleStepClosed (Views.View view)
        {
            view.Closed -= HandleStepClosed;

            ShowNextStep();
        }

        void EnableAllSteps ()
        {
            foreach (var step in steps) {
                NGUITools.SetActive(step.gameObject, true);
                step.Reset();
            }
        }

        void DisableAllSteps ()
        {
            foreach (var step in steps) {
                NGUITools.SetActive(step.gameObject, false);
            }
        }

        bool IsInitialized ()
        {
            return _stepsInitialized >= steps.Length;
        }

    }
}
