/*
 * Carries two integer coordinates, holex and holey, for building a page.
 */
using UnityEngine;

public struct PageBuildParam  {
    public int holex;
    public int holey;
}
