/*
 * Empty subclass of Prime31's AbstractManager that adds no members of its own.
 */
using UnityEngine;
using Prime31;


public class GoogleIABManager : AbstractManager
{
}
