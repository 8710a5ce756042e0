/*
 * Declares a puzzle piece type that adds nothing to Puzzle's behavior.
 */
using UnityEngine;

public class Triangle : Puzzle {    

}
