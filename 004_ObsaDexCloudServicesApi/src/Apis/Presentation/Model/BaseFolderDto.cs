/*
 * Folder summary with value equality: two instances are equal when owner, parent folder, hash,
 * name and both counts all match, and the hash code mixes the same six values. Equality and
 * hashing recurse through Owner and up the ParentFolder chain, so comparing two folders also
 * compares their whole ancestry. ToString renders the object as indented JSON.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System;
    using Newtonsoft.Json;

    public class BaseFolderDto : IEquatable<BaseFolderDto>
    {
        public BaseFolderDto()
        {
        }

        /// <summary>
        /// Shallow copy: the Owner and ParentFolder references are shared, not cloned.
        /// SubFolderCount and MediaCount are not copied, so they start at 0. A null argument leaves
        /// all four copied properties null.
        /// </summary>
        public BaseFolderDto(
            BaseFolderDto baseFolderDto)
        {
            Owner = baseFolderDto?.Owner;
            ParentFolder = baseFolderDto?.ParentFolder;
            Hash = baseFolderDto?.Hash;
            Name = baseFolderDto?.Name;
        }

        public BaseUserDto Owner { get; set; }
        
        public BaseFolderDto ParentFolder { get; set; }
        
        public string Hash { get; set; }

        public string Name { get; set; }

        public int SubFolderCount { get; set; }

        public int MediaCount { get; set; }

        /// <summary>
        /// Owner and ParentFolder go through object.Equals, which treats two nulls as equal and
        /// otherwise calls the virtual Equals(object) override. Strings compare ordinally.
        /// </summary>
        public bool Equals(BaseFolderDto other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(Owner, other.Owner) &&
                   Equals(ParentFolder, other.ParentFolder) &&
                   string.Equals(Hash, other.Hash) &&
                   string.Equals(Name, other.Name) &&
                   SubFolderCount == other.SubFolderCount &&
                   MediaCount == other.MediaCount;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((BaseFolderDto) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Owner?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ (ParentFolder?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Hash?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ SubFolderCount;
                hashCode = (hashCode * 397) ^ MediaCount;
                return hashCode;
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
