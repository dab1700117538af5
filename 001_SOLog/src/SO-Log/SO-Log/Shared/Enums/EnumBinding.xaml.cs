/*
 * An attribute holding a description, an abbreviation and an optional tag object.
 */
using System;
using System.Windows.Markup;

namespace IxvoLia.Shared
	{
	public class EnumExtension : Attribute
		{
		public string Description;
		public string Abbreviated;
		public object Tag;

		public EnumExtension( string description, string abbreviated = null, object tag = null )
			{
			this.Description = description;
			// Without an abbreviation, the description is reused.
			this.Abbreviated = abbreviated??description;
			this.Tag = tag;
			}
		}
	}
