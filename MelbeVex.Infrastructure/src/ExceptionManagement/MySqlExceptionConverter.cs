/*
 * NHibernate SQL exception converter for MySQL. It turns duplicate-key and foreign-key errors into
 * ConstraintViolationException, tagged in Data with the entity's short name, which
 * GlobalExceptionHandler maps to E0005 and HTTP 400. Errors that are not MySqlException fall back
 * to NHibernate's generic conversion, and unmapped numbers return the original MySqlException.
 */
using System;
using System.Linq;
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Exception;
using MySql.Data.MySqlClient;
using NHibernate.Exceptions;

namespace MelbeVex.Infrastructure.ExceptionManagement;

public class MySqlExceptionConverter : ISQLExceptionConverter
{
    public System.Exception Convert(AdoExceptionContextInfo exInfo)
    {
        var sqlException = ADOExceptionHelper.ExtractDbException(exInfo.SqlException) as MySqlException;
        if (sqlException == null)
        {
            return SQLStateConverter.HandledNonSpecificException(exInfo.SqlException, exInfo.Message, exInfo.Sql);
        }

        // Without an entity name no mapping is tried, and the raw MySqlException is returned.
        if (exInfo.EntityName != null)
        {
            // Takes the part after the last dot, so "MelbeVex.Competition.Segment" becomes
            // "Segment".
            var entityName = exInfo.EntityName.Split('.').LastOrDefault();

            System.Exception ex = null;

            // Checked before the switch, so a duplicate key on an entity whose short name is
            // Segment gets a fixed readable message instead of the database text.
            if (entityName != null && sqlException.Number.Equals(1062) && entityName.Equals("Segment"))
            {
                ex = new ConstraintViolationException("Segment exists with selected type.",null,null,null);
                ex?.Data.Add("Entity",entityName);
                return ex;
            }

            switch (sqlException.Number)
            {
                case 1062: // duplicate key
                case 1451: // foreign key constraint
                    ex = new ConstraintViolationException(exInfo.Message, sqlException.InnerException, exInfo.Sql, null);
                    break;
            }

            ex?.Data.Add("Entity", entityName);
            // Falls back to the driver exception when the number matched neither case.
            return ex ?? sqlException;
        }

        return sqlException;
    }
}
