using System;
namespace AdColony
{
    /**
         AdColony's contact info metadata API is currently in Alpha, and it is not officially supported for general use.
         To continue using AdColony's contact info metadata features, you must be approved for beta access and have
         verbally accepted the new Beta terms and conditions.
     */
    public enum AdMetadataMaritalStatusType
    {
        /**
            This means that the developer does not know the marital status of the user. This is the default value if
            the user's marital status is not set explicitly with the Alpha Contact Info API.
         */
        Unknown,

        /** User is single */
        Single,

        /** User is married */
        Married
    }

    /**
         AdColony's contact info metadata API is currently in Alpha, and it is not officially supported for general use.
         To continue using AdColony's contact info metadata features, you must be approved for beta access and have
         verbally accepted the new Beta terms and conditions.
     */
    public enum AdMetadataEducationLevelType
    {
        /**
            This means that the developer does not know the education level of the user. This is the default value if
            the user's education level is not set explicitly with the Alpha Contact Info API.
         */
        Unknown,

        /** User completed grade school */
        GradeSchool,

        /** User attended some hgh school classes */
        SomeHighSchool,

        /** User completed high school */
        HighSchool,

        /** User attended some college classes */
        SomeCollege,

        /** User completed an associate degree */
        AssociateDegree,

        /** User completed a bachelor degree */
        BachelorDegree,

        /** User completed a master, doctorate, or other graduate level degree */
        GraduateDegree
    }

    /**
         AdColony's contact info metadata API is currently in Alpha, and it is not officially supported for general use.
         To continue using AdColony's contact info metadata features, you must be approved for beta access and have
         verbally accepted the new Beta terms and conditions.
     */
    public enum AdMetadataGenderType
    {
        ///The developer does not know the gender from which the request originates.
        Unknown,

        /** The request originates from a male */
        Male,

        /** The request originates from a female */
        Female
    }
}
