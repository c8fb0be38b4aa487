/*
 * User summary with value equality and hashing over id, email address, display name and
 * first-access time. ToString renders indented JSON.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    using System;
    using Newtonsoft.Json;

    public class BaseUserDto : IEquatable<BaseUserDto>
    {
        public string ObsaDexId { get; set; }

        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        public DateTime? FirstAccess { get; set; }

        /// <summary>
        /// Strings compare ordinally and case-sensitively, so email addresses that differ only in
        /// letter case are unequal. FirstAccess values are equal when both are empty or both hold
        /// the same ticks. The object overload calls this only after its null and exact-type
        /// checks.
        /// </summary>
        public bool Equals(BaseUserDto other)
        {
            return string.Equals(ObsaDexId, other.ObsaDexId)
                   && string.Equals(EmailAddress, other.EmailAddress)
                   && string.Equals(DisplayName, other.DisplayName)
                   && FirstAccess.Equals(other.FirstAccess);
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

            return Equals((BaseUserDto) obj);
        }

        /// <summary>
        /// Uses the same fields as Equals, combined by multiply-by-397 and XOR. Null strings and an
        /// empty FirstAccess each add 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ObsaDexId?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ (EmailAddress?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (DisplayName?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ FirstAccess.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
