/*
 * An obstacle that keeps the base trigger handling unchanged.
 */
using UnityEngine;

public class Oke : Obstacle {

}
