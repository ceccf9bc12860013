/*
 * Names three app store markets as a serializable enum.
 */
using System;
using UnityEngine;
namespace RALNEDEX
{
    [Serializable]
    public enum Market
    {
        /// <summary>
        /// Implicit values follow declaration order, so reordering changes stored numbers.
        /// </summary>
        GooglePlay,
        Amazon,
        AppStore,
    }
}
