/*
 * Builds the animated home screen. Awake records each element's resting local position, pushes the
 * pieces aside and hides the start prompt. Start then tweens everything back with HOTween.
 * DisplayHome brings in the background pieces, the logo and the optional rank and rate buttons on
 * a 0.25 s stagger, and reveals the prompt once the last one lands. showPlay slides in the play
 * button on its own timer. Awake runs before Start, so the resting positions are read before the
 * offsets are applied.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using Holoville.HOTween;

namespace Assets.Scripts
{
    public class HomeScript : MonoBehaviour
    {
        private Transform _black;
        private Transform _meuf;
        private Transform _steak;
        private Transform _logo;
        private Transform _btn;
        public GameObject BtRate;
        public GameObject BtRank;

        /// <summary>
        /// Resting positions that each tween returns its element to.
        /// </summary>
        private Vector3 _blackVector3;
        private Vector3 _meufVector3;
        private Vector3 _steakVector3;
        private Vector3 _logoVector3;
        private Vector3 _btnVector3;
        private Vector3 _btRankVector3;
        private Vector3 _btRateVector3;

        private GameObject PushStart;

        private bool Started;

        void Awake()
        {
            // Each named object must exist and be active here, since GameObject.Find returns null
            // otherwise and GetComponent would then throw.
            _black = GameObject.Find("Black").GetComponent<Transform>();
            _meuf = GameObject.Find("meuf").GetComponent<Transform>();
            _steak = GameObject.Find("Steack").GetComponent<Transform>();
            _logo = GameObject.Find("Logo").GetComponent<Transform>();
            _btn = GameObject.Find("T_0016_BT_Play").GetComponent<Transform>();

            _blackVector3 = _black.localPosition;
            _meufVector3 = _meuf.localPosition;
            _steakVector3 = _steak.localPosition;
            _logoVector3 = _logo.localPosition;
            _btnVector3 = _btn.localPosition;
            // Rank and rate buttons are optional; when absent, their vectors stay zero and their
            // tweens are skipped.
            if (BtRank != null)
            {
                _btRankVector3 = BtRank.transform.localPosition;
            }
            if (BtRate != null)
            {
                _btRateVector3 = BtRate.transform.localPosition;
            }

            
            // These three move down in world space, while the logo and play button move right, so
            // every element starts displaced from its resting spot.
            _black.position += new Vector3(0, -15, 0);
            _meuf.position += new Vector3(0, -15, 0);
            _steak.position += new Vector3(0, -15, 0);
            _logo.position += new Vector3(10, 0, 0);
            _btn.position += new Vector3(10, 0, 0);
            if (BtRank != null)
            {
                BtRank.transform.localPosition += new Vector3(10, 0, 0);
            }
            if (BtRate != null)
            {
                BtRate.transform.localPosition += new Vector3(10, 0, 0);
            }

            PushStart = GameObject.Find("StartTXT");
            // Hidden until DisplayHome finishes.
            PushStart.gameObject.SetActive(false);

        }

        void Start()
        {
            DisplayHome();
            showPlay();
        }

        private void DisplayHome()
        {
            TweenParms parms = new TweenParms();

            float delay = 0f;

            // Delays run 0.25, 0.5, 0.75, 1.0, 1.25 and 1.5 s, and each tween lasts 0.5 s.
            delay += 0.25f;
            parms.Prop("localPosition", _blackVector3);
            parms.Delay(delay);
            HOTween.To(_black, 0.5f, parms);

            delay += 0.25f;
            parms = new TweenParms();
            parms.Prop("localPosition", _meufVector3);
            parms.Delay(delay);
            HOTween.To(_meuf, 0.5f, parms);

            delay += 0.25f;
            parms = new TweenParms();
            parms.Prop("localPosition", _steakVector3);
            parms.Delay(delay);
            HOTween.To(_steak, 0.5f, parms);

            delay += 0.25f;
            parms = new TweenParms();
            parms.Prop("localPosition", _logoVector3);
            parms.Delay(delay);
            HOTween.To(_logo, 0.5f, parms);

            // The delay advances even without a rank button, so the rate button's timing stays the
            // same.
            delay += 0.25f;
            parms = new TweenParms();
            parms.Prop("localPosition", _btRankVector3);
            parms.Delay(delay);
            if (BtRank != null)
            {
                HOTween.To(BtRank.transform, 0.5f, parms);
            }

            delay += 0.25f;
            parms = new TweenParms();
            parms.Prop("localPosition", _btRateVector3);
            parms.Delay(delay);
            // Only this last tween reveals the prompt; with no rate button, it shows when that tween
            // would have ended.
            parms.OnComplete(ShowStartText);
            if (BtRate != null)
            {
                HOTween.To(BtRate.transform, 0.5f, parms);
            }
            else
            {
                // A 1.5 s delay plus the 0.5 s duration gives 2.0 s, matching when the rate tween
                // would end.
                Invoke("ShowStartText", delay + 0.5f);
            }

        }


        /// <summary>
        /// Called by name through Invoke, so renaming it breaks the no-rate-button path.
        /// </summary>
        void ShowStartText()
        {
            PushStart.gameObject.SetActive(true);
        }

        private void showPlay()
        {
            TweenParms parms = new TweenParms();

           

            parms.Prop("localPosition", _btnVector3);
            // The play button arrives at 1.0 s, on its own timeline.
            parms.Delay(0.5f);
            HOTween.To(_btn, 0.5f, parms);

            // Keeps the prompt hidden; it reappears only through ShowStartText.
            PushStart.gameObject.SetActive(false);
        }

       

    }
}
