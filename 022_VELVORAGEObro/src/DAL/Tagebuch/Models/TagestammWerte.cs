/*
 * Wraps one ITagestammNodeItem as a bindable object holding a day's departure and return times and
 * six decimal amounts. Each public setter ignores an unchanged value, writes the new one through
 * to the attached item, then raises PropertyChanged. Attach fills the properties from the item
 * with an AutoMapper map, while the attaching flag keeps that load from counting as an edit of the
 * field-service times. An instance made with the parameterless constructor has no item, so Attach
 * must run before any property is set.
 */
using AutoMapper;
using VELVORA.GEObüro.Contracts.DAL;
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.DAL.Tagebuch.Models;

public class TagestammWerte : INotifyPropertyChanged
{

    private ITagestammNodeItem item;
    private DateTime? abfahrt;
    /// <summary>
    /// True only when an edit after Attach leaves both Abfahrt and Rückkehr with a value.
    /// </summary>
    private bool außendienstZeitenChanged = false;
    private DateTime? rückkehr;
    private decimal? steuerFrei;
    private decimal? steuerPflichtig;
    private decimal? zulage1;
    private decimal? zulage2;
    private decimal? zulage3;
    private decimal? auslage;
    /// <summary>
    /// Set only while Attach runs, so values loaded from the item do not change
    /// AußendienstZeitenChanged.
    /// </summary>
    private bool attaching;

    public event PropertyChangedEventHandler PropertyChanged;

    public DateTime? Abfahrt
    {
        get
        {
            return this.abfahrt;
        }
        set
        {
            // Nullable.Equals treats two nulls as equal, so setting null over null neither touches
            // the item nor raises events.
            if (Nullable.Equals(this.abfahrt, value))
                return;
            this.abfahrt = value;
            this.OnAbfahrtChanged();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Abfahrt)));
        }
    }

    public bool AußendienstZeitenChanged
    {
        get
        {
            return this.außendienstZeitenChanged;
        }
        private set
        {
            if (this.außendienstZeitenChanged == value)
                return;
            this.außendienstZeitenChanged = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(AußendienstZeitenChanged)));
        }
    }

    /// <summary>
    /// Runs before PropertyChanged is raised, so listeners already see the item updated.
    /// </summary>
    private void OnAbfahrtChanged()
    {
        this.item.Abfahrt = this.Abfahrt;
        this.SetAußendienstZeitenChanged();
    }

    private void SetAußendienstZeitenChanged()
    {
        if (this.attaching)
            return;
        // Example: with Abfahrt set and Rückkehr null this gives false, setting Rückkehr then
        // gives true, and clearing either time gives false again.
        this.AußendienstZeitenChanged = this.Abfahrt.HasValue && this.Rückkehr.HasValue;
    }

    public DateTime? Rückkehr
    {
        get
        {
            return this.rückkehr;
        }
        set
        {
            if (Nullable.Equals(this.rückkehr, value))
                return;
            this.rückkehr = value;
            this.OnRückkehrChanged();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Rückkehr)));
        }
    }

    private void OnRückkehrChanged()
    {
        this.item.Rückkehr = this.Rückkehr;
        this.SetAußendienstZeitenChanged();
    }

    public decimal? SteuerFrei
    {
        get
        {
            return this.steuerFrei;
        }
        set
        {
            if (Nullable.Equals(this.steuerFrei, value))
                return;
            this.steuerFrei = value;
            this.OnSteuerFreiChanged();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(SteuerFrei)));
        }
    }

    /// <summary>
    /// The amount properties only write through to the item and never affect
    /// AußendienstZeitenChanged.
    /// </summary>
    private void OnSteuerFreiChanged() => this.item.SteuerFrei = this.SteuerFrei;

    public decimal? SteuerPflichtig
    {
        get
        {
            return this.steuerPflichtig;
        }
        set
        {
            if (Nullable.Equals(this.steuerPflichtig, value))
                return;
            this.steuerPflichtig = value;
            this.OnSteuerPflichtigChanged();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(SteuerPflichtig)));
        }
    }

    private void OnSteuerPflichtigChanged() => this.item.SteuerPflichtig = this.SteuerPflichtig;

    public decimal? Zulage1
    {
        get
        {
            return this.zulage1;
        }
        set
        {
            if (Nullable.Equals(this.zulage1, value))
                return;
            this.zulage1 = value;
            this.OnZulage1Changed();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Zulage1)));
        }
    }

    private void OnZulage1Changed() => this.item.Zulage1 = this.Zulage1;

    public decimal? Zulage2
    {
        get
        {
            return this.zulage2;
        }
        set
        {
            if (Nullable.Equals(this.zulage2, value))
                return;
            this.zulage2 = value;
            this.OnZulage2Changed();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Zulage2)));
        }
    }

    private void OnZulage2Changed() => this.item.Zulage2 = this.Zulage2;

    public decimal? Zulage3
    {
        get
        {
            return this.zulage3;
        }
        set
        {
            if (Nullable.Equals(this.zulage3, value))
                return;
            this.zulage3 = value;
            this.OnZulage3Changed();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Zulage3)));
        }
    }

    private void OnZulage3Changed() => this.item.Zulage3 = this.Zulage3;

    public decimal? Auslage
    {
        get
        {
            return this.auslage;
        }
        set
        {
            if (Nullable.Equals(this.auslage, value))
                return;
            this.auslage = value;
            this.OnAuslageChanged();
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Auslage)));
        }
    }

    private void OnAuslageChanged() => this.item.Auslage = this.Auslage;

    public TagestammWerte()
    {
    }

    public TagestammWerte(ITagestammNodeItem item)
    {
        this.Attach(item);
    }

    public void Attach(ITagestammNodeItem item)
    {
        // The mapping assigns through this object's property setters, which write back to the item
        // and would otherwise recompute the change flag.
        this.attaching = true;
        try
        {
            this.item = item;
            ILoggerFactory loggerFactory = LoggerFactory.Create(builder =>
            {
                builder.ClearProviders();
                builder.SetMinimumLevel(LogLevel.Trace);
            });
            // A fresh configuration and mapper are built on each call, and the two-argument Map
            // fills this existing instance instead of creating a new one.
            new MapperConfiguration(cfg => cfg.CreateMap<ITagestammNodeItem, TagestammWerte>(), loggerFactory)
                .CreateMapper()
                .Map<ITagestammNodeItem, TagestammWerte>(item, this);
            // Forces the flag to false whatever the mapping left it at.
            this.AußendienstZeitenChanged = false;
        }
        finally
        {
            // Cleared in finally so that later edits are still tracked even if mapping throws.
            this.attaching = false;
        }
    }

    /// <summary>
    /// Copies only the two times, not the amounts. Because the target's setters are used, the
    /// values also reach the target's item and can set its AußendienstZeitenChanged.
    /// </summary>
    public void CopyTo(TagestammWerte tagestammWerte)
    {
        tagestammWerte.Abfahrt = this.Abfahrt;
        tagestammWerte.Rückkehr = this.Rückkehr;
    }

    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
        // With no subscribers the event is null and nothing is raised.
        this.PropertyChanged?.Invoke(this, eventArgs);
    }
}
