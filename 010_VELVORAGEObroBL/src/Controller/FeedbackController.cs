/*
 * Decides when the feedback prompt may be shown to the current user and records ratings as
 * analytics events. The last-feedback date and the interval in days come from the user repository.
 * An interval of 0 turns the prompt off, 30 and 90 are kept, and any other value counts as 30.
 */
using System;
using VELVORA.Core.Extensions;
using VELVORA.Core.NLog;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using NLog;

namespace VELVORA.GEObüro.BL.Controller;

public class FeedbackController
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    private readonly IGEObüroParameter parameter;

    private readonly IBenutzerRepository benutzerRepository;

    public FeedbackController(IBenutzerRepository benutzerRepository, IGEObüroParameter parameter)
    {
        this.benutzerRepository = benutzerRepository;
        this.parameter = parameter;
    }

    public int GetFeedbackInterval()
    {
        var (_, interval) = benutzerRepository.GetFeedback(parameter.UserID);
        return CalcInterval(interval);
    }

    /// <summary>
    /// Example: null gives 30, 60 gives 30, 90 stays 90, and 0 is returned unchanged.
    /// </summary>
    private int CalcInterval(int? interval)
    {
        if (!interval.HasValue)
            return 30;

        if (
            interval
            == 0
                | interval == 30
                | interval == 90
        )
            return interval.Value;

        return 30;
    }

    public void LogRating(int? ratingProduct, int? ratingSupport, string? comment)
    {
        Logger.LogBrimetoAnalyticsInfo(
            BrimetoAnalyticsGroups.Settings,
            BrimetoAnalyticsEvent.Feedback,
            properties =>
            {
                properties.Product = ratingProduct;
                properties.Support = ratingSupport;
                properties.Comment = comment;
            }
        );
    }

    internal void SetFeedbackInterval(int waitDaysForFeedback)
    {
        // Stores today as the last feedback date, so the next prompt is due waitDaysForFeedback
        // days from today.
        benutzerRepository.SetFeedback(parameter.UserID, waitDaysForFeedback, DateTime.Today);
    }

    public bool CanShowFeedbackToUser()
    {
        var (lastFeedback, interval) = benutzerRepository.GetFeedback(parameter.UserID);
        return CanShowFeedbackToUser(lastFeedback, interval);
    }

    private bool CanShowFeedbackToUser(DateTime? lastFeedback, int? interval)
    {
        // A null interval is not 0, so a user without a stored interval is prompted on the 30-day
        // default.
        if (!IsAutoFeedbackAktiv(interval))
            return false;

        var intervalValue = CalcInterval(interval);
        // With no stored date this also writes today and the interval, so that check returns
        // false. Example: last feedback 40 days ago with interval 30 gives a due date 10 days ago
        // and returns true.
        var lastFeedbackValue = GetLastFeedback(lastFeedback, intervalValue);
        var nextFeedback = lastFeedbackValue.AddDays(intervalValue);

        return IsNextFeedbackActive(nextFeedback);
    }

    private static bool IsAutoFeedbackAktiv(int? interval)
    {
        return interval != 0;
    }

    private bool IsNextFeedbackActive(DateTime nextFeedback)
    {
        return nextFeedback <= DateTime.Today;
    }

    private DateTime GetLastFeedback(DateTime? lastFeedback, int interval)
    {
        if (!lastFeedback.HasValue)
        {
            lastFeedback = DateTime.Today;
            benutzerRepository.SetFeedback(parameter.UserID, interval, lastFeedback.Value);
        }
        return lastFeedback.Value;
    }
}
