/*
 * Internal interface; SetCurrent takes an index, a bool and two optional Action callbacks.
 */
using System;

interface IMultyRotation
{
    void SetCurrent(int index, bool isRight, Action befor = null, Action after = null);
    int GetCurrent();
}
