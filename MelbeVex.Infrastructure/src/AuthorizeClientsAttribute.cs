/*
 * Turns a Clients string into ClientList. Two named presets expand to fixed comma-separated client
 * sets, and any other value is split on commas as given. Each set stores the raw string for the
 * getter and rebuilds ClientList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Infrastructure; 

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = false)]
public class AuthorizeClientsAttribute : Attribute
{
    public const string READ_ACCESS = "ReadAccess";
    public const string FULL_ACCESS = "FullAccess";

    private string _role;

    public List<string> ClientList { get; private set; }
    public string Clients
    {
        get
        {
            return _role;
        }
        set
        {
            _role = value;
            switch (value)
            {
                case READ_ACCESS:
                    ClientList = "UI,Backend,TVG,SCB,Announcer,Scoring".Split(',').ToList();
                    break;

                case FULL_ACCESS:
                    ClientList = "UI,Backend,Scoring".Split(',').ToList();
                    break;

                default:
                    // Custom lists are split without trimming, so "UI,Scoring" yields the two
                    // entries UI and Scoring.
                    ClientList = value.Split(',').ToList();
                    break;
            }
        }
    }
}
