/*
 * A puzzle piece type that adds nothing to Puzzle's behaviour.
 */
using UnityEngine;

public class Metal : Puzzle
{
}
