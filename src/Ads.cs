/*
 * Declares Ads as a MonoBehaviour with no fields or methods.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class Ads : MonoBehaviour
{

}
