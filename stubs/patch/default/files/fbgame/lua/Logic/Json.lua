-- Logic/Json.lua: reads the JSON of the servers' replies into Lua tables (arrays from 1), numbers as numbers.
Json = {}

local function skip(s, i)
	return s:find('[^ \t\r\n]', i) or #s + 1
end

local escapes = { b = '\b', f = '\f', n = '\n', r = '\r', t = '\t' }

local value

local function str(s, i)
	local out, j = {}, i + 1
	while true do
		local c = s:sub(j, j)
		if c == '"' then return table.concat(out), j + 1 end
		if c == '' then error('unterminated string in JSON') end
		if c == '\\' then
			local e = s:sub(j + 1, j + 1)
			if e == 'u' then
				table.insert(out, utf8.char(tonumber(s:sub(j + 2, j + 5), 16)))
				j = j + 6
			else
				table.insert(out, escapes[e] or e)
				j = j + 2
			end
		else
			table.insert(out, c)
			j = j + 1
		end
	end
end

value = function(s, i)
	i = skip(s, i)
	local c = s:sub(i, i)
	if c == '{' then
		local t = {}
		i = skip(s, i + 1)
		if s:sub(i, i) == '}' then return t, i + 1 end
		while true do
			local k
			k, i = str(s, skip(s, i))
			i = skip(s, i) + 1
			t[k], i = value(s, i)
			i = skip(s, i)
			c = s:sub(i, i)
			i = i + 1
			if c == '}' then return t, i end
		end
	elseif c == '[' then
		local t = {}
		i = skip(s, i + 1)
		if s:sub(i, i) == ']' then return t, i + 1 end
		while true do
			t[#t + 1], i = value(s, i)
			i = skip(s, i)
			c = s:sub(i, i)
			i = i + 1
			if c == ']' then return t, i end
		end
	elseif c == '"' then
		return str(s, i)
	elseif s:sub(i, i + 3) == 'true' then
		return true, i + 4
	elseif s:sub(i, i + 4) == 'false' then
		return false, i + 5
	elseif s:sub(i, i + 3) == 'null' then
		return nil, i + 4
	end
	local n = s:match('^-?[%d.eE+-]+', i)
	if n == nil then error('bad JSON at ' .. i) end
	return tonumber(n), i + #n
end

function Json.decode(text)
	return (value(text, 1))
end

-- The "detail" of a reply shaped [{"detail":{...}}], or nil for an error reply.
function Json.detail(text)
	local reply = Json.decode(text)
	return reply[1] and reply[1].detail
end

-- A string as a JSON string literal.
function Json.quote(s)
	return '"' .. s:gsub('[%c"\\]', function(c) return string.format('\\u%04x', c:byte()) end) .. '"'
end
