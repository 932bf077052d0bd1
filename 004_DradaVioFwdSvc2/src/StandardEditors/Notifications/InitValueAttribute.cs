/*
 * Attribute carrying a single string, kept in the read-only Value field.
 */
using System;

namespace DradaVio.FwdSvc2.StandardEditors.Notifications
{
	public sealed class InitValueAttribute : System.Attribute
	{
		public readonly string Value;
		public InitValueAttribute(string value) { Value = value; }
	}
}
