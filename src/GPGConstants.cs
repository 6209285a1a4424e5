// This file is generated
public static class GPGConstants
{
  /// <summary>
  /// Each achievement id is a public const string, so every referencing assembly gets the value
  /// copied in at compile time and must be rebuilt if a value changes.
  /// </summary>
  public const string achievement_apprentice = "YOUR_ACHIEVEMENT_APPRENTICE_ID";
  public const string achievement_crash_crash = "YOUR_ACHIEVEMENT_CRASH_CRASH_ID";
  public const string achievement_the_king_of_the_crash = "YOUR_ACHIEVEMENT_THE_KING_OF_THE_CRASH_ID";
  public const string achievement_i_love_crash = "YOUR_ACHIEVEMENT_I_LOVE_CRASH_ID";
  public const string achievement_teacher = "YOUR_ACHIEVEMENT_TEACHER_ID";
  public const string achievement_expert_of_crash = "YOUR_ACHIEVEMENT_EXPERT_OF_CRASH_ID";
  public const string achievement_beginner = "YOUR_ACHIEVEMENT_BEGINNER_ID";
  public const string achievement_expert = "YOUR_ACHIEVEMENT_EXPERT_ID";
  public const string achievement_tracker_crash = "YOUR_ACHIEVEMENT_TRACKER_CRASH_ID";
  public const string achievement_king_of_the_game = "YOUR_ACHIEVEMENT_KING_OF_THE_GAME_ID";
  public const string achievement_congratulations_game_completed = "YOUR_ACHIEVEMENT_CONGRATULATIONS_GAME_COMPLETED_ID";
  /// <summary>
  /// The leaderboard id sits beside the achievement ids, and nothing in the class tells them apart
  /// except the name prefix.
  /// </summary>
  public const string leaderboard_dont_crash_score = "YOUR_LEADERBOARD_DONT_CRASH_SCORE_ID";
  }
