/*
 * Unity PropertyAttribute types for Spine fields: a base class with dataField and startsWith
 * options, and SpineAtlasRegion, which derives from PropertyAttribute directly.
 */
using UnityEngine;

namespace Spine.Unity {
	public abstract class SpineAttributeBase : PropertyAttribute {
		public string dataField = string.Empty;
		public string startsWith = string.Empty;

		protected SpineAttributeBase () {
		}
	}

	public class SpineAtlasRegion : PropertyAttribute {
		public SpineAtlasRegion () {
		}
	}
}
