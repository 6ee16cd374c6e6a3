using UnityEngine;

namespace MiroLor.Blitz.Game
{
    /// <summary>
    /// One weather effect (rain, snowfall or wind) over the field: Play fades it in, holds it and
    /// fades it out; its particles emit up to 10 a frame by the current intensity.
    /// </summary>
    public class GameLayer_Weather : MonoBehaviour
    {
        public ParticleSystem particles;

        private float _fadeIn, _hold, _fadeOut, _time = -1;

        /// <summary>
        /// Times in tenths of a second: Play(10, 100, 20) fades in over 1 s, holds 10 s and fades
        /// out over 2 s.
        /// </summary>
        public void Play(int fadeIn, int hold, int fadeOut)
        {
            _fadeIn = fadeIn / 10f; _hold = hold / 10f; _fadeOut = fadeOut / 10f; _time = 0;
            if (particles) particles.Play();
        }

        protected void Update()
        {
            if (_time < 0) return;
            _time += Time.deltaTime;
            float t = _time - _fadeIn;
            float intensity = t < 0 ? _time / _fadeIn : t < _hold ? 1 : 1 - (t - _hold) / Mathf.Max(_fadeOut, 0.01f);
            if (particles) particles.Emit(Mathf.RoundToInt(10 * Mathf.Clamp01(intensity)));
            if (t >= _hold + _fadeOut)
            {
                _time = -1;
                if (particles) particles.Stop();
            }
        }
    }
}
