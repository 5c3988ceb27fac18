/*
 * Carries SettingDto entries in a list named SaveSettingDtoList.
 */
using ServiceContracts.Hovtp.Models;
using System.Collections.Generic;

namespace ServiceContracts.Hovtp
{
    public class SaveHovtpSettingResponse
    {
        public IList<SettingDto> SaveSettingDtoList { get; set; }
    }
}
