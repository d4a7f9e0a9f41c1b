// Stands in for Unity's Inspector attributes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// Drops menuName, unlike Unity, which keeps it as componentMenu.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}
}
