/*
 * Holds Spine skin data as lookup tables. Nested dictionaries map slot and attachment names, or
 * skin and slot names, to game objects. The serializable slot classes keep arrays that are turned
 * into name-keyed dictionaries on first use. Those caches are filled once and are not refreshed on
 * their own, so a changed attachments array needs resetCache, and duplicate names in an array
 * throw when the cache is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {

	public class AttachmentGOByName : Dictionary<string,GameObject> {

	}
	
	public class AttachmentGOByNameBySlot : Dictionary<string,AttachmentGOByName> {
			
		/// <summary>
		/// Returns null, rather than throwing, when either the slot name or the attachment name is
		/// missing.
		/// </summary>
		public GameObject tryGetValue(string slotName,string attachmentName) {
			if (this.ContainsKey(slotName) && this[slotName].ContainsKey(attachmentName)) {
				return this[slotName][attachmentName];
			}
			return null;
		}
		
		/// <summary>
		/// Creates the inner table on a slot's first attachment; adding a name already present in
		/// that slot throws, as Dictionary.Add does.
		/// </summary>
		public void add(string slotName,string attachmentName,GameObject attachmentGO) {
			if (this.ContainsKey(slotName)) {
				this[slotName].Add(attachmentName,attachmentGO);
			} else {
		        AttachmentGOByName l = new AttachmentGOByName();
				l.Add(attachmentName,attachmentGO);
				this.Add(slotName,l);
			}
		}
		
	}
	

	[Serializable]
	public class SkinSlot {
		public string name;
		public GameObject gameObject;
		public SkinSlotAttachment[] attachments;
		
		private Dictionary<string,SkinSlotAttachment> _attachments;
		
		/// <summary>
		/// Builds the cache on first access; an unknown name throws KeyNotFoundException.
		/// </summary>
		public SkinSlotAttachment this[string attahcmentName]  {
			get  {
				if (_attachments == null) {
					resetCache();
				}
				return _attachments[attahcmentName];
			}
		}
		
		public void resetCache() {
			_attachments = new Dictionary<string, SkinSlotAttachment>();
			for(int i = 0;i < attachments.Length; i++) {
				_attachments.Add(attachments[i].name,attachments[i]);
			}
		}
		
		public bool containsAttachment(string attachmentName) {
			if (_attachments == null) {
				resetCache();
			}
			return _attachments.ContainsKey(attachmentName);
		}
	}
	
	
	[Serializable]
	public class SkinSlotAttachment {
		public string name;
		public GameObject gameObject;
	}
	
	[Serializable]
	public class SkinSlotGO {
		
		public GameObject attachmentGO;
		public SpriteRenderer[] innerSprites;
		
		private Dictionary<string,SpriteRenderer> _spriteByName;
		/// <summary>
		/// Lazily maps each inner sprite by its GameObject name; with no reset, later changes to
		/// innerSprites are not seen.
		/// </summary>
		public Dictionary<string,SpriteRenderer> spriteByName {
			get  {
				if (_spriteByName == null) {
					_spriteByName = new Dictionary<string, SpriteRenderer>();
					for(int i = 0;i < innerSprites.Length; i++) {
						_spriteByName.Add(innerSprites[i].name,innerSprites[i]);
					}
				}
				return _spriteByName;
			}
		}
		
	}
	
	[Serializable]
	public class Attachment {
		
		public string name;
		public AttachmentType type;
		public GameObject gameObject;
		
		public Attachment(string name,AttachmentType type,GameObject gameObject)
		{
			this.name = name;
			this.type = type;
			this.gameObject = gameObject;
		}
	}
	
	public class SlotGOByName : Dictionary<string,SkinSlotGO> {
		
	}
	
	/// <summary>
	/// Maps skin name to slot name to that slot's SkinSlotGO.
	/// </summary>
	public class SlotGOByNameBySkinName : Dictionary<string,SlotGOByName> {
		
	}

}
