/*
 * Platform audio hook with one query: whether the device is in silent mode.
 */
using UnityEngine;

interface PlatformSpecificAudio {
    bool IsSilentMode();
}
