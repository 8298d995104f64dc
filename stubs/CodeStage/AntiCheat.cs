// Stand-in for CodeStage Anti-Cheat Toolkit: the obscured types hold their value plainly, and the cheating
// detector is a component that never reports a cheat.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt obscured)
        {
            return obscured.value;
        }

        public static ObscuredInt operator ++(ObscuredInt obscured)
        {
            return new ObscuredInt(obscured.value + 1);
        }

        public string ToString(string format)
        {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        private float value;

        private ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public abstract class ActDetectorBase : MonoBehaviour
    {
        // When true the detector's object survives scene loads; when false it goes with its scene.
        public bool keepAlive = true;

        protected virtual void Start()
        {
            if (keepAlive)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }

    public class ObscuredCheatingDetector : ActDetectorBase
    {
        public static ObscuredCheatingDetector Instance { get; private set; }

        // Makes the detector's object when there is none, as the toolkit does. Obscured values here are
        // plain and cannot be caught being altered, so the callback is never called.
        public static void StartDetection(Action callback)
        {
            if (Instance == null)
            {
                Instance = new GameObject("Obscured Cheating Detector").AddComponent<ObscuredCheatingDetector>();
            }
        }
    }
}
