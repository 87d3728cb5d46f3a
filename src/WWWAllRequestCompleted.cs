/*
 * Callback type that receives a list of WWW requests and an ErrorCode.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void WWWAllRequestCompleted(List<WWW> wwwList, ErrorCode errorCode);
