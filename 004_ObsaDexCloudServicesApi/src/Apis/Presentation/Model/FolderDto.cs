/*
 * Folder with its immediate subfolders and media items, extending the base folder summary with two
 * collections that take part in equality and hashing. Both constructors start the collections as
 * empty lists. The parameterless constructor copies from null, which leaves the base properties
 * null and the counts at 0.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    public class FolderDto : BaseFolderDto, IEquatable<FolderDto>
    {
        public FolderDto() : this(null)
        {
        }

        public FolderDto(BaseFolderDto baseFolderDto)
        : base(baseFolderDto)
        {
            SubFolders = new List<FolderDto>();
            Media = new List<BaseMediaDto>();
        }

        public ICollection<FolderDto> SubFolders { get; set; }

        public ICollection<BaseMediaDto> Media { get; set; }

        /// <summary>
        /// Compares the base fields first, then both collections with SequenceEqual. SequenceEqual
        /// is order-sensitive and uses each element's own equality, so nested subfolders are
        /// compared recursively.
        /// </summary>
        public bool Equals(FolderDto other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return base.Equals(other)
                   && SubFolders.SequenceEqual(other.SubFolders)
                   && Media.SequenceEqual(other.Media);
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

            return Equals((FolderDto) obj);
        }

        /// <summary>
        /// Each collection folds into one value by the same 397 multiply-XOR, so order matters: [a,
        /// b] and [b, a] usually hash differently. A null collection or a null element adds 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (SubFolders?.Aggregate(0, (h, f) => (h * 397) ^ (f?.GetHashCode() ?? 0)) ?? 0);
                hashCode = (hashCode * 397) ^ (Media?.Aggregate(0, (h, m) => (h * 397) ^ (m?.GetHashCode() ?? 0)) ?? 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
