/*
 * Keeps every base hook empty, so only the seconds label and flicker change.
 */
using UnityEngine;

public class Stopwatch_Freeze : IStopwatch {
}
