/*
 * Generic callback type that receives a WWW and data of type T.
 */
using UnityEngine;

public delegate void WWWJSONResponce<T>(WWW www, T data);
