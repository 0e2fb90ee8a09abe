/*
 * Development-mode movie entry with no data of its own: it always reports loaded and has nothing
 * to unload.
 */
using UnityEngine;

public class Movie_Resource : IMovie
{
  public Movie_Resource(string Name) : base(Name)
  {
  }
  //---------------------------------------
  public override bool IsLoaded()
  {

    return true;
  }
  //--------------------------------------
  public override void Unload()
  {
  }
}
