/*
 * Builds the tag list for the provider from a configured source file, rebuilding everything on
 * each GetTags call. ReadTags opens and reads the file through a new CMoreManager and clears the
 * previous type registry. It then registers structure definitions, primitive types and a single
 * catch-all unsupported type in _providerTypes, keyed by type name. Finally it turns the variables
 * of three groups into tags through the matching DataType. Types must be registered before
 * variables are read, because a variable whose type name has no registry entry is skipped without
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TagSourceLibrary;
using TagSourceLibrary.Data;

namespace DoMoreTagProvider
{         
	/// <summary>Implementation of <see cref="TagsSourceBase"/> that provides the tags from the DoMore PLC</summary>
	public class TagsSource : TagsSourceBase
	{
		#region Overrides

		/// <summary>Returns the tags of the DoMore PLC.</summary>
		/// <returns>Array of tags</returns>
		protected override Tag[] GetTags()
		{
			try
			{
				ReadTags();
				// The list is copied into a new array, so callers do not hold the live _tags list
				// that the next call replaces.
				return _tags.ToArray();
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::GetTags", ex);
			}
		}

        /// <summary>Core logic of the source.</summary>
		private void ReadTags()
		{
			try
			{
				// A new manager is built on every call, so changes to the source file are picked
				// up on the next read.
				_cmoreManager = new CMoreManager(_config.FullPathSourceFile);
				_cmoreManager.ReadFile();

				_tags = new List<Tag>();

				// Both registries are cleared so that types from an earlier read cannot resolve
				// variables in this one.
				Structures.Clear();
				_providerTypes.Clear();

				// Structures are registered before primitives, and every registration skips an
				// existing key. A structure named like a PrimitiveTypes name, such as "Integer",
				// therefore takes that key and wins over the primitive.
				ReadDefinitions();

				AddPrimitiveTypes();
				AddUnsupportedType();

				ReadVariables(_tags);
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::ReadTags", ex);
			}
		}

		private void ReadDefinitions()
		{
			try
			{
				List<CMoreStructure> dts = _cmoreManager.GetStructures();

				if(dts != null)
				{
					DataType dataType;

					foreach(CMoreStructure itemDef in dts)
					{
						dataType = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
						dataType.Members = new List<DataTypeMember>();
						dataType.Name = itemDef.Name;
						dataType.Type = TagType.TAG_STRUCT;

						if(itemDef.Members != null)
						{
							foreach(CMoreStructMember itemVar in itemDef.Members)
							{
								AddMember(itemVar, dataType);
							}							
						}

						// When two definitions share a name, only the first is kept.
						if(!_providerTypes.ContainsKey(itemDef.Name))
						{
							_providerTypes.Add(itemDef.Name, dataType);
						}
					}
				}

				dts = null;
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::ReadDefinitions", ex);
			}
		}

		/// <summary>
		/// Resolves the member's type text to a TagType on a temporary DataBlockType. Structure
		/// members keep the raw type text, which is the key their structure was registered under.
		/// Other members get the PrimitiveTypes name of the TagType.
		/// </summary>
		private void AddMember(CMoreStructMember variable, DataType dataType)
		{
			try
			{
				DataTypeMember member = new DataTypeMember();
				DataBlockType dbVar = new DataBlockType();

				dbVar.Type = variable.Type;
				_cmoreManager.SetTagType(dbVar);

				DataType type = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
				type.Type = dbVar.TagType;

				if(type.Type == TagType.TAG_STRUCT)
				{
					type.Name = dbVar.Type;
				}
				else
				{
					// The TagType is converted by its numeric value, so the values of
					// PrimitiveTypes must match the corresponding TagType values for the names to
					// line up.
					type.Name = Enum.GetName(typeof(Constants.PrimitiveTypes), type.Type);
				}

				member.Name = variable.Name;
				member.Type = type;
				dataType.Members.Add(member);

				dbVar = null;
			}
			catch(Exception ex)
			{
				throw new Exception("Exception in TagsSource::AddMember", ex);
			}
		}

		/// <summary>Adds the primitive data types.</summary>
		private void AddPrimitiveTypes()
		{
			try
			{
				AddPrimitiveType(Constants.PrimitiveTypes.Integer, TagType.TAG_INT);
				AddPrimitiveType(Constants.PrimitiveTypes.Real, TagType.TAG_REAL);
				AddPrimitiveType(Constants.PrimitiveTypes.String, TagType.TAG_STRING);
				AddPrimitiveType(Constants.PrimitiveTypes.Boolean, TagType.TAG_BOOL);
			}
			catch (Exception ex)
			{
				throw new Exception("Exception in TagsSource::AddPrimitiveTypes", ex);
			}
		}

		/// <summary>Adds the unsupported data types.</summary>
		private void AddUnsupportedType()
		{
			try
			{
				// Every variable of unrecognized type shares this one entry, which GetVariableTag
				// selects for TAG_UNKNOWN.
				string name = Constants.unSupported;
				DataType primitiveType = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
				primitiveType.Name = name;
				primitiveType.Type = TagType.TAG_UNKNOWN;

				if(!_providerTypes.ContainsKey(name))
				{
					_providerTypes.Add(name, primitiveType);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Exception in TagsSource::AddUnsupportedType", ex);
			}
		}

		/// <summary>Adds the primitive data type.</summary>
		private void AddPrimitiveType(Constants.PrimitiveTypes type, TagType tagType)
		{
			try
			{
                string name = Enum.GetName(typeof(Constants.PrimitiveTypes), type);
				DataType primitiveType = new DataType(_providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, SourceName, Structures);
				primitiveType.Name = name;
				primitiveType.Type = tagType;

				if(!_providerTypes.ContainsKey(name))
				{
					_providerTypes.Add(name, primitiveType);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Exception in TagsSource::AddPrimitiveType", ex);
			}
		}

        /// <summary>
        /// Reads the groups in a fixed order: heap items, then memory blocks, then nicknames. A
        /// scratch list is reused and cleared after each group is appended.
        /// </summary>
        private void ReadVariables(List<Tag> tags)
        {
            try
            {

				List<Tag> varTags = new List<Tag>();
				List<DataBlockType> vars = _cmoreManager.GetVariables(Constants.heapItemsSubFolder);
				GetVariableTag(varTags, vars, Constants.heapItemsSubFolder);
				tags.AddRange(varTags);
				varTags.Clear();

				vars = _cmoreManager.GetVariables(Constants.memoryBlocksSubFolder);
				GetVariableTag(varTags, vars, Constants.memoryBlocksSubFolder);
				tags.AddRange(varTags);
				varTags.Clear();

				vars = _cmoreManager.GetVariables(Constants.nickNameSubFolder);
				GetVariableTag(varTags, vars, Constants.nickNameSubFolder);
				tags.AddRange(varTags);
				varTags.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::ReadVariables", ex);
            }
        }

		private void GetVariableTag(List<Tag> tags, List<DataBlockType> variables, string groupName)
		{
            try
            {
				string type = "";
				string browseName;
				DataBlockType dbVar;

				foreach(DataBlockType item in variables)
				{
					browseName = item.Nickname;
					// Only Type and Count are copied onto a fresh object, which SetTagType then
					// classifies.
					dbVar = new DataBlockType();
					dbVar.Type = item.Type;
					dbVar.Count = item.Count;
					_cmoreManager.SetTagType(dbVar);

					type = "";
					// Non-structure variables are keyed by the name registered in AddPrimitiveTypes
					// (the PrimitiveTypes name, as in AddMember) or AddUnsupportedType.
					if(dbVar.TagType == TagType.TAG_STRUCT)
					{
						type = dbVar.Type;
					}
					else if(dbVar.TagType == TagType.TAG_UNKNOWN)
					{
						type = Constants.unSupported;
					}
					else
					{
						type = Enum.GetName(typeof(Constants.PrimitiveTypes), dbVar.TagType);
					}
					
					// The type string chosen here must equal a key registered earlier, or GetTags
					// adds nothing for this variable.
					GetTags(tags, browseName, type, dbVar.Count, groupName);
				}
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetVariableTag", ex);
            }
        }

        private void GetTags(List<Tag> tags, string name, string type, int[] arrayDims, string groupName)
        {
            try
            {
				DataType dataType;
				// An unregistered type name yields no tag for this variable.
				if(!_providerTypes.TryGetValue(type, out dataType))
				{
					return;
				}

				if(arrayDims != null)
				{
					// Only the first dimension is used. Element indexes are zero-padded to the
					// digit count of the length. For example, name "V" with length 10 gives tag
					// names "V00" to "V09".
					int arrayLength = arrayDims[0];
					int numChar = arrayLength.ToString().Length;
					string arrayItemName;
					string tagName;

					for(int i = 0; i < arrayLength; i++)
					{
						arrayItemName = Convert.ToString(i);
						arrayItemName = arrayItemName.PadLeft(numChar, '0');
						tagName = name + arrayItemName;
						dataType.GetTags(tags, tagName, null);
						// This relies on dataType.GetTags having appended the new tag at the end
						// of the list, so that it can be renamed here.
						Tag tag = tags.Last();

						// For element 3 of "V" in a group "G", the browse path is G, V, V03 joined
						// by FolderSeparator. TargetName is "V3", without padding.
						tag.BrowseName = groupName + FolderSeparator + name + FolderSeparator + tagName;
						tag.TargetName =  name + Convert.ToString(i);
					}
				}
				else
				{
					dataType.GetTags(tags, name, null);
					Tag tag = tags.Last();

					// Scalar tags keep the browse name DataType produced, prefixed with the group.
					tag.BrowseName = groupName + FolderSeparator + tag.BrowseName;
				}
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in TagsSource::GetTags", ex);
            }
        }

		/// <summary>Gets the configuration of the project.</summary>
		/// <value>Reference to <see cref="ISourceConfig"/> configuration interface</value>
		public override ISourceConfig Config
		{
			get
			{
				// The lock makes sure only one DoMoreConfig is created when Config is first read
				// from several threads at once.
				lock(this)
				{
					if(_config == null)
					{
						_config = new DoMoreConfig(ConfigPath, SourceName);
					}
					return _config;
				}
			}
		}
		#endregion 

		#region Privates

		private DoMoreConfig		_config;
		/// <summary>
		/// Replaced on every ReadTags call and exposed to callers only as an array copy.
		/// </summary>
		private List<Tag>			_tags;

		/// <summary>The tag types.</summary>
		Dictionary<string, DataType> _providerTypes = new Dictionary<string, DataType>();

		/// <summary>
		/// Recreated per read, and used by the Add and Get helpers for type resolution and variable
		/// lists.
		/// </summary>
		private CMoreManager _cmoreManager;

		#endregion
	}
}
