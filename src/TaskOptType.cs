/// <summary>
/// Operations of the task message (CMsgTaskOpt, 1418), as CTaskData sends them. The server answers
/// with the same code (stTaskOpt.ucActType), so the numbers are those NetworkMgr's MSG_TASK_OPT
/// handler reads: 1 complete, 3 integral, 4 integral award, 5 proactive points, 6 refresh,
/// 7 proactive award, 8 drop, 9 execute, 10 map event task, 11/12 corps one-key, 13-16 city task
/// publish query/publish/cancel/accept, 18 city task execute (not dispatched), 19 city task drop,
/// 20/21 refreshes, 23 publish award (then the list is asked again), 24/25 grow-up road awards.
/// The task list query and the corps all-complete award have no answer code: 0 and the free 26.
/// </summary>
public enum TaskOptType
{
	TaskQuery = 0,
	TaskCompleteQuery = 1,
	TaskIntergarlQuery = 3,
	GetTaskIntergarl = 4,
	TaskProactivePoint = 5,
	TaskRefresh = 6,
	GetProactiveAward = 7,
	DropTask = 8,
	ExcuteTask = 9,
	ReceiveMapEventTask = 10,
	CompleteSingleCorpTaskOneKey = 11,
	CompleteAllCorpTaskOneKey = 12,
	QueryCityTaskPublish = 13,
	PublishCityTask = 14,
	CancelPublishCityTask = 15,
	AcceptCityTask = 16,
	ExecuteCityTask = 18,
	DropCityTask = 19,
	RefreshTask = 20,
	RefreshAcceptTask = 21,
	GetCityTaskPublishAward = 23,
	GetGrowUpRoadBaseOnce = 24,
	GetGrowUpRoadLimitOnce = 25,
	GetCompleteAllCorpTaskAward = 26,
}
