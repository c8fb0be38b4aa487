/*
 * Media item summary with value equality over all ten properties, including the nested owner and
 * parent folder, which are compared and hashed through their own overrides. Hash codes combine the
 * fields by repeated multiply-by-397 and XOR, and the unchecked block lets overflow wrap. ToString
 * renders indented JSON.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System;
    using Newtonsoft.Json;

    public class BaseMediaDto : IEquatable<BaseMediaDto>
    {
        public string Hash { get; set; }

        public string StorageFileId { get; set; }

        public string QuizId { get; set; }

        public string Title { get; set; }

        public MediaPrivacy Privacy { get; set; }

        public DateTime ShareDateTime { get; set; }

        public DateTime? UploadDateTime { get; set; }

        public BaseUserDto Owner { get; set; }

        public long ViewCount { get; set; }

        public BaseFolderDto ParentFolder { get; set; }

        /// <summary>
        /// The object overload reaches this only after its null, reference and exact-type checks.
        /// The nullable UploadDateTime values are equal when both are empty or both hold equal
        /// values. DateTime equality compares ticks and ignores Kind.
        /// </summary>
        public bool Equals(BaseMediaDto other)
        {
            return string.Equals(Hash, other.Hash)
                   && string.Equals(StorageFileId, other.StorageFileId)
                   && string.Equals(QuizId, other.QuizId)
                   && string.Equals(Title, other.Title)
                   && Equals(Privacy, other.Privacy)
                   && UploadDateTime.Equals(other.UploadDateTime)
                   && ShareDateTime.Equals(other.ShareDateTime)
                   && Equals(Owner, other.Owner)
                   && Equals(ParentFolder, other.ParentFolder)
                   && ViewCount.Equals(other.ViewCount);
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

            return Equals((BaseMediaDto) obj);
        }

        /// <summary>
        /// An empty UploadDateTime hashes to 0, as do null strings and null nested objects, so a
        /// null still shifts the result through the next multiply.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Hash?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ (StorageFileId?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (QuizId?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Title?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ Privacy.GetHashCode();
                hashCode = (hashCode * 397) ^ UploadDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ ShareDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ (Owner?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ParentFolder?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ ViewCount.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
