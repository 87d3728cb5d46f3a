/*
 * A serializable model that holds no fields at all.
 */
using System;

[Serializable]
public class GameServiceModel
{
}
