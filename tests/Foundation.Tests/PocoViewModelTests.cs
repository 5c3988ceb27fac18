using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using ServiceContracts.Athletes;
using Xunit;

namespace Foundation.Tests;

/// <summary>
/// The client's POCO view models (052's PersonWrapper, CoupleWrapper) live in WPF parts that
/// can't be loaded here; this one follows PersonWrapper's pattern on the same PersonDto: its dirty
/// flag comes from the generated change notices and its Save command from the generated class.
/// </summary>
[POCOViewModel]
public class PersonEditor : PersonDto
{
    public PersonEditor(PersonDto person)
    {
        LastName = person.LastName;
        if (this is INotifyPropertyChanged notifyPropertyChanged)
            notifyPropertyChanged.PropertyChanged += (sender, args) => { if (!args.PropertyName!.Contains("Dirty")) IsDirty = true; };
    }

    public virtual bool IsDirty { get; set; }

    public int DirtyChanges { get; private set; }

    public string? Saved { get; private set; }

    public bool CanSave() => IsDirty;

    public void Save()
    {
        Saved = LastName;
        IsDirty = false;
    }

    protected void OnIsDirtyChanged() => DirtyChanges++;
}

public class PocoViewModelTests
{
    [Fact]
    public void GeneratedViewModelRaisesChangeNoticesCallsOnChangedAndHasCommandsForItsMethods()
    {
        var editor = ViewModelSource.Create(() => new PersonEditor(new PersonDto { LastName = "Berg" }));
        var save = (ICommand)editor.GetType().GetProperty("SaveCommand")!.GetValue(editor)!;
        var changes = new List<string?>();
        ((INotifyPropertyChanged)editor).PropertyChanged += (sender, args) => changes.Add(args.PropertyName);
        var canSaveChanged = 0;
        save.CanExecuteChanged += (sender, args) => canSaveChanged++;

        Assert.False(editor.IsDirty);
        Assert.False(save.CanExecute(null));
        editor.LastName = "Berg";
        Assert.Empty(changes);

        editor.FirstName = "Anna";
        Assert.Equal(new[] { "FirstName", "IsDirty" }, changes.Order());
        Assert.Equal(1, editor.DirtyChanges);
        Assert.True(save.CanExecute(null));
        editor.RaiseCanExecuteChanged(e => e.Save());
        Assert.Equal(1, canSaveChanged);

        save.Execute(null);
        Assert.Equal("Berg", editor.Saved);
        Assert.False(editor.IsDirty);
        Assert.Same(typeof(PersonEditor), ViewModelSourceHelper.GetProxyType(typeof(PersonEditor)).BaseType);
    }
}
