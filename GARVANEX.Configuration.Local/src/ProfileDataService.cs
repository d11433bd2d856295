/*
 * Returns a read-only stream over a profile's data file. The profile is downloaded through the
 * profile service only when its ProfileInfo has no InternalProfileData attached yet, and the
 * nested provider turns the downloaded file into that data object holding the full path.
 */
using System;
using System.IO;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;

namespace GARVANEX.Configuration.Local
{
  public class ProfileDataService : IProfileDataService
  {
    private InternalProfileDataProvider _provider = new InternalProfileDataProvider();

    Stream IProfileDataService.GetProfileData(ProfileInfo profileInfo)
    {
      InternalProfileData profileData;

      // Data attached by an earlier download stays on this ProfileInfo, so later calls with the
      // same object skip the download.
      if(!profileInfo.TryGetData<InternalProfileData>(out profileData))
      {
        Host.Services.Get<IProfileService>().Download(profileInfo, _provider);
        profileData = profileInfo.GetData<InternalProfileData>();
      }

      // Each call opens a new FileStream, which the caller owns and must dispose.
      return new FileStream(profileData.FileName, FileMode.Open, FileAccess.Read);
    }

    private class InternalProfileDataProvider : IProfileDataProvider
    {
      ProfileData IProfileDataProvider.CreateProfileData(ProfileInfo profileInfo, FileInfo dataFile)
      {
        return new InternalProfileData(dataFile.FullName);
      }
    }

    private sealed class InternalProfileData : ProfileData
    {
      public string FileName { get; set; }
      
      public InternalProfileData(string fileName)
      {
        this.FileName = fileName;
      }

      public override bool Validate(out Exception ex)
      {
        throw new NotImplementedException();
      }
    }
  }
}
