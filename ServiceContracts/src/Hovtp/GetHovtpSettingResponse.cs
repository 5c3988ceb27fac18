/*
 * Returns the connection entries as a list of SettingDto.
 */
using ServiceContracts.Hovtp.Models;
using System.Collections.Generic;

namespace ServiceContracts.Hovtp
{
    public class GetHovtpSettingResponse
    {
        public IList<SettingDto> SettingDtoList { get; set; }
    }
}
