/*
 * NHibernate SQL exception converter for SQL Server. Errors that are not SqlException go to
 * NHibernate's generic handling. Error 547 becomes ConstraintViolationException, which maps to
 * E0005 and HTTP 400, and 2627 becomes SaveSegmentException. Every other number yields null.
 */
using System;
using MelbeVex.Infrastructure.Exception;
using Microsoft.Data.SqlClient;
using MySql.Data.MySqlClient;
using NHibernate.Exceptions;

namespace MelbeVex.Infrastructure.ExceptionManagement;

public class MsSqlExceptionConverter : ISQLExceptionConverter
{
    public System.Exception Convert(AdoExceptionContextInfo exInfo)
    {
        var sqlException = ADOExceptionHelper.ExtractDbException(exInfo.SqlException) as SqlException;
        if (sqlException == null)
        {
            return SQLStateConverter.HandledNonSpecificException(exInfo.SqlException, exInfo.Message, exInfo.Sql);
        }

        System.Exception ex = null;

        switch (sqlException.Number)
        {
            case 547: // foreign key constraint
                ex = new ConstraintViolationException(exInfo.Message, sqlException.InnerException, exInfo.Sql,null);
                break;
            
            case 2627: //duplicate key
                
                ex = new SaveSegmentException();
                
                break;
        }

        // The null-conditional call skips the Data entry when no mapped exception was created, and
        // null is then returned.
        ex?.Data.Add("Entity","entityName");
        return ex;
    }
}
