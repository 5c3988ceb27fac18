/*
 * Formats a Result as its raw id, then ': ', the result type's enum name and the status rendered
 * by a new AdditionalInfoHandler, the last two joined by '-'. A null message gives null.
 */
using System;

using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class ResultInfo : IAdditionalInfo<Result>
    {
        private readonly IAdditionalInfoRepository _repository;

        public ResultInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Result message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            var status = infoHandler.GetDisplayName(message.Status);
            // Result id R, type name T and status S give "R: T-S". An undefined type value makes
            // Enum.GetName return null, leaving "R: -S".
            var result = $"{message.ResultId}: {Enum.GetName(typeof(ResultTypeKind), message.Type)}-{status}";

            return result;
        }
    }
}
