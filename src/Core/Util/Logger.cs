/*
 * Static logging wrappers around Unity's Debug output, all kept silent until IsDebug(true) turns
 * on the shared flag.
 */
using UnityEngine;
using System;

namespace Core.Util 
{
    public class Logger : MonoBehaviour
    {
        /// <summary>
        /// Shared by every caller and false by default, so nothing is logged until something
        /// enables it.
        /// </summary>
        private static bool isDebug = false;
        public static void IsDebug(bool isDb)
        {
            isDebug = isDb;
        }
        public static void Print(System.Object msg)
        {
            if (!isDebug) return;
        }

        /// <summary>
        /// The message is only converted with ToString once logging is on, so the conversion costs
        /// nothing while logging is disabled.
        /// </summary>
        public static void DebugError(System.Object msg)
        {
            if (!isDebug) return;
            Debug.LogError(msg.ToString());
        }

        public static void DebugLog(System.Object obj)
        {
            if (!isDebug) return;
            Debug.Log(obj.ToString());
        }

        public static void DebugWarning(System.Object obj)
        {
            if (!isDebug) return;
            Debug.LogWarning(obj.ToString());
        }

        public static void DebugException(System.Exception exc)
        {
            if (!isDebug) return;
            Debug.LogException(exc);
        }
    }
}
