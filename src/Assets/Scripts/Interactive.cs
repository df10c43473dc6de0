/*
 * Selects which Use method on Controls that Pod calls for a clicked control.
 */
using UnityEngine;

[System.Serializable]
public enum Interactive { Button, Lever, Knob, Switch, Misc }
