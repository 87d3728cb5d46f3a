/*
 * Callback type that receives a WWW and a byte array.
 */
using UnityEngine;

public delegate void WWWResponce(WWW www, byte[] bytes);
